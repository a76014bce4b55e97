/*
 * Device identity record with eight properties tagged ByteData 1 to 8, DevVer and DevDate also
 * tagged PresetData; it is not bindable, so its setters raise no notifications.
 */
using System;
using AppHelper.Attributes;

namespace DevOperate
{
    public class ProDevInf : ICloneable
    {
        [ByteData(1)]
        public uint ProId { get; set; }

        [ByteData(2)]
        public uint DevAddr1 { get; set; }

        [ByteData(3)]
        public ushort DevAddr { get; set; }

        [ByteData(4)]
        public ushort Unused { get; set; }

        [ByteData(5), PresetData]
        public DevVer DevVer { get; set; }

        [ByteData(6), PresetData]
        public DevDate DevDate { get; set; }

        [ByteData(7)]
        public DevSN DevSN { get; set; }

        [ByteData(8)]
        public DevCpuId CpuId { get; set; }

        /// <inheritdoc />
        public object Clone()
        {
            // Shallow copy: the uint and ushort values are copied, but any reference-type member
            // stays shared with the original.
            return MemberwiseClone();
        }
    }
}
