/*
 * Packed record of one device, 108 bytes in all. It holds fixed byte buffers for the ID (8), name
 * (32), type (16) and firmware version (16), then two 16-bit fields, then the 32-byte network
 * configuration starting at offset 76.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct MODULE
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] mdlID;                        /* 设备ID号 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] mdlName;                      /* 设备名称 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] mdlType;                      /* 设备类型 */

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] mdlFwVersion;                 /* 设备固件版本 */
        public UInt16 transparentPort;
        public UInt16 res;
        public NIC_CONFIG mdlNicConfig;
    }
}
