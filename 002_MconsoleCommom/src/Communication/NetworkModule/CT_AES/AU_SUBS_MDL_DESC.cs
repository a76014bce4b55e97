/*
 * Packed 36-byte subscription entry for one device: a fixed 32-byte name buffer, then signed
 * 16-bit source and local channel numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct AU_SUBS_MDL_DESC
    {
        /*  描述单路设备订阅信息  */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] sMdlName;                   /* 设备名称*/
        public Int16 sChNo;                         /* 源设备通道编号 */
        public Int16 lChNo;                         /* 本地频道编号 */
    }
}
