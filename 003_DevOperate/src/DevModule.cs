/*
 * Describes one module by a numeric index and a name; only the index and two byte fields carry
 * ByteData numbers.
 */
using AppHelper.Attributes;
using DevOperate;
using System;

namespace DevOperate
{
    public class DevModule
    {
        [ByteData(1)]
        public ushort Index { get; set; }

        [ByteData(2)]
        public byte Unused1 { get; set; }

        [ByteData(3)]
        public byte Unused2 { get; set; }

        public string ModuleName { get; set; }
    }
}
