/*
 * Holds a preset index followed by three unused bytes, tagged with ByteData positions 1 through 4.
 */
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    public class Preset
    {
        [ByteData(1)]
        public byte Index { get; set; }
        [ByteData(2)]
        public byte Unused1 { get; set; }
        [ByteData(3)]
        public byte Unused2 { get; set; }
        [ByteData(4)]
        public byte Unused3 { get; set; }
    }
}
