/*
 * Packed 52-byte status of one device subscription: the 36-byte entry, a stream ID, then signed
 * latency and count fields.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct AU_SUBS_MDL_STS_DESC
    {
        /*  描述单路订阅音频状态  */
        public AU_SUBS_MDL_DESC subMdl;               /*  音源设备(显卡) 订阅信息  */
        public UInt32 streamID;
        public Int32 latencyUsAvg;                  //本次采样时延，单位为us(微妙),正数为功放快于音源，负数为功放慢于音源
        public Int32 latencyUsPeak;                 //最大offset
        public Int32 lateCnt;                       //延迟叠加计数器
    }   
}
