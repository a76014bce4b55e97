/*
 * Packed 20-byte multicast subscription entry. Its channel numbers are unsigned UInt16, unlike the
 * signed Int16 ones in the device entry.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct AU_SUBS_MS_DESC
    {       /*  描述单路组播订阅信息  */
        public AU_MS_DESC ms;                 /*  被订阅组播  */
        public UInt16 sChNo;                    /* 源设备通道编号 */
        public UInt16 lChNo;                    /* 本地频道编号 */
        public UInt32 mediaClk0;
    }
}
