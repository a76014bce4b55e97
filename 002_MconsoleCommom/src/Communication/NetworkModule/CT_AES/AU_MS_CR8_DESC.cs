/*
 * Packed 28-byte struct: a 12-byte multicast descriptor followed by eight signed 16-bit local
 * channel numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct AU_MS_CR8_DESC
    {
        /*  提供AOIP内部组播信息列表  */
        public AU_MS_DESC ms;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Int16[] lChNo;
    }
}
