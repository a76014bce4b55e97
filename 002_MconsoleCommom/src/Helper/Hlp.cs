/*
 * Holds a 16-bit Fc and three single bytes; default packing pads the struct to 6 bytes.
 */
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Helper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Hlp
    {
        public ushort Fc;
        public byte Type;
        public byte Slope;
        public byte Enable;
    }
}
