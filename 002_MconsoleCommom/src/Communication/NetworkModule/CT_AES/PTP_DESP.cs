/*
 * Packed 24-byte PTP status record: an 8-byte device ID, then four unsigned 32-bit fields. These
 * hold the master preference, delay request mode, port state and clock frequency offset.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct PTP_DESP
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] mdlID;                        /* 设备ID号 */
        public UInt32 preferMaster;                 /* 强制主，是否是clock1、ptp248进程分离后产生歧义 */
        public UInt32 delayReqUc;                   /* 延时信息请求方式*/
        public UInt32 portState;
        public UInt32 clkFreqOffset;                /* 晶体速率偏差，单位1ppb */
    }
}
