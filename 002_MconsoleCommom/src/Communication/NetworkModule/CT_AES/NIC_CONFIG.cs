/*
 * Network settings of a device: five 32-bit address fields, four single bytes, a 6-byte MAC and 2
 * reserved bytes. It uses default packing, but the field order leaves no gaps, so its 32 bytes
 * match a packed layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential), Serializable]
    public struct NIC_CONFIG
    {/*  网络设置配置描述符  */
        public UInt32 ip;                       /*設備ip*/
        public UInt32 gw;                       /*設備网关*/
        public UInt32 sm;                       /*設備子网掩码*/
        public UInt32 dns;
        public UInt32 dns1;
        public Byte dhcpF;
        public Byte nicWorkMode;
        public Byte nicSupportMode;
        public Byte nicNo;                      /*设备网卡Mac地址指示，便于上层显示判断*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public Byte[] mac;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public Byte[] res;
    }
}
