/*
 * Holds device identifiers whose uint fields carry ByteData ordinals, giving their order in the
 * byte data, and formats each identifier as a dash-joined string.
 */
using AppHelper.Attributes;

namespace DevOperate
{
    public class DevCpuId
    {
        [ByteData(1)]
        public uint SN1 { get; set; }

        [ByteData(2)]
        public uint SN2 { get; set; }

        [ByteData(3)]
        public uint SN3 { get; set; }

        /// <summary>
        /// Each value becomes eight hex digits, for example SN1 = 255 gives "000000FF".
        /// </summary>
        public override string ToString() => $"{this.SN1.ToString("X8").ToUpper()}-{this.SN2.ToString("X8").ToUpper()}-{this.SN3.ToString("X8").ToUpper()}";
    }

    public class DevSN
    {
        [ByteData(1)]
        public uint SN1 { get; set; }

        [ByteData(2)]
        public uint SN2 { get; set; }

        /// <summary>
        /// Each value is padded to nine decimal digits, so 42 gives "000000042"; PadLeft never
        /// truncates, so values of ten digits stay ten wide.
        /// </summary>
        public override string ToString() => $"{this.SN1.ToString().PadLeft(9, '0')}-{this.SN2.ToString().PadLeft(9, '0')}";
    }
}
