/*
 * Packed 16-byte header for split subscription replies. An 8-byte device ID comes first, then four
 * unsigned 16-bit fields, the last of which is reserved.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct GROUPING_DESP_HEAD
    {/*  订阅信息分包应答头部信息  */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] mdlID;                   /* 设备ID号 */
        public UInt16 mCnt;                 //一个datagram最多放32路订阅开关状态信息
        public UInt16 mNo;                  //boardcast需要本结构，unicast无需，此变量需初始化为0
        public UInt16 despNum;              //why not byte
        public UInt16 res;
    }
}
