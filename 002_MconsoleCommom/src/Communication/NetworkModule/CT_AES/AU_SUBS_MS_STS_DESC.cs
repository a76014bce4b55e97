/*
 * Packed 32-byte multicast subscription status: the 20-byte entry plus three counters, unsigned
 * here where the device status uses signed ones.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct AU_SUBS_MS_STS_DESC
    {
        /*  描述组播订阅音频状态  */
        public AU_SUBS_MS_DESC subMs;                 /*  音源设备(显卡) 订阅信息  */
        public UInt32 latencyUsAvg;
        public UInt32 latencyUsPeak;
        public UInt32 lateCnt;
    }
}
