/*
 * Packed 12-byte multicast descriptor whose field order matches the raw bytes, with no padding.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct AU_MS_DESC
    {
        /*  组播描述信息（描述符类型）  */
        public byte despTyp;                    /*  描述符类型  */
        public byte chCnt;                      /*  通道计数    */
        public UInt16 port;                     /*  端口号      */
        /// <summary>
        /// Marshalling copies the address bytes as they are, with no byte-order conversion.
        /// </summary>
        public UInt32 ip;                       /* 组播IP地址 */
        public UInt32 ssrc;                     /* payload同步信息 */
    }
}
