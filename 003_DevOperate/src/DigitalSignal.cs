/*
 * Maps a digital signal mode and three unused bytes to ByteData positions 1 to 4, and Clone
 * returns a shallow copy.
 */
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    public class DigitalSignal : ICloneable
    {
        [ByteData(1)]
        public byte Mode { get; set; }
        [ByteData(2)]
        public byte Unuse1 { get; set; }
        [ByteData(3)]
        public byte Unuse2 { get; set; }
        [ByteData(4)]
        public byte Unuse3 { get; set; }
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
