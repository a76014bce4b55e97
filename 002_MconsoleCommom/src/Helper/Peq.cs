/*
 * Holds a 32-bit Fc, float Gain and Q, and the bytes Type and Bypass.
 */
namespace Mconsole.Commom.Helper
{
    public struct Peq
    {
        public uint Fc;
        public float Gain;
        public float Q;
        public byte Type;
        public byte Bypass;
    }
}
