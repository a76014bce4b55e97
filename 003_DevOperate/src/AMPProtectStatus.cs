/*
 * Holds a status byte at ByteData position 1 and three further bytes at positions 2 to 4. All are
 * plain auto-properties, so setting them raises no event.
 */
using AppHelper;
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    public class AMPProtectStatus : ICloneable
    {
        [ByteData(1)]
        public byte Status { get; set; }

        [ByteData(2)]
        public byte Unused1 { get; set; }
        [ByteData(3)]
        public byte Unused2 { get; set; }
        [ByteData(4)]
        public byte Unused3 { get; set; }

        public object Clone()
        {
            AMPProtectStatus o = this.MemberwiseClone() as AMPProtectStatus;
            return o;
        }
    }

}
