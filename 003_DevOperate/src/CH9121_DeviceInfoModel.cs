using AppHelper;
using AppHelper.Attributes;
using AppHelper.Extenders;
using System;

namespace DevOperate
{
    /// <summary>
    /// 搜索网络设备应答
    /// </summary>
    public class CH9121_DeviceInfoModel
    {
        /// <summary>
        /// 设备硬件版本信息，固定32字节
        /// </summary>
        [ByteData(1), Length(32)]
        public byte[] DevHardwareData { get; set; }
        /// <summary>
        /// 设备本身的MAC地址，固定8字节
        /// </summary>
        [ByteData(2), Length(8)]
        public byte[] DevMAC { get; set; }
        /// <summary>
        /// 设备本身的IP地址，固定4字节
        /// </summary>
        [ByteData(3), Length(4)]
        public byte[] DevIP { get; set; }

        /// <summary>
        /// 设备本身的网关IP地址，固定4字节
        /// </summary>
        [ByteData(4), Length(4)]
        public byte[] DevGWIP { get; set; }

        /// <summary>
        /// 设备本身的子网掩码，固定4字节
        /// </summary>
        [ByteData(5), Length(4)]
        public byte[] DevIPMask { get; set; }

        /// <summary>
        /// 设备本身DHCP使能开关
        /// </summary>
        [ByteData(6)]
        public byte DhcpEnable { get; set; }

        /// <summary>
        /// 设备本身的MAC地址，文本值，固定17字节
        /// </summary>
        public string DevMACText
        {
            // Read-only text view with no ByteData attribute, so it takes no slot in the byte
            // layout. The ByteData indexes run from 6 on DhcpEnable to 7 on Breserved across this
            // property, unaffected by where it sits in the class. Code that fills or writes this
            // model by ByteData index therefore never touches it.
            get
            {
                // Rebuilt from DevMAC on every read and never cached, so it always follows the
                // current DevMAC array.
                return DevMAC.ByteArrayToMACStr();
            }
        }
        /// <summary>
        /// 保留
        /// </summary>
        [ByteData(7)]
        public byte[] Breserved { get; set; }
        /// <summary>
        /// 保留
        /// </summary>
        [ByteData(8)]
        public byte[] Breserved2 { get; set; }
    }


    /// <summary>
    /// 参数配置信息
    /// </summary>
    public class CH9121_DeviceInfoModels
    {
        /// <summary>
        /// 网络模块的硬件配置信息
        /// </summary>
        [ByteData(2)]
        public Devicehw_Config deviceHW { get; set; }
        /// <summary>
        /// 网络模块进行网络连接的端口2的配置信息
        /// </summary>
        [ByteData(4)]
        public DevicePort_Config devicePort2 { get; set; }
        /// <summary>
        /// 网络模块进行网络连接的端口1的配置信息
        /// </summary>
        [ByteData(3)]
        public DevicePort_Config devicePort1 { get; set; }

        /// <summary>
        /// 客户标志码
        /// </summary>
        [ByteData(5)]
        public CH9191_CustomerID CustomerID { get; set; }
    }



    /// <summary>
    /// 客户标志码
    /// </summary>
    public class CH9191_CustomerID
    {



        /// <summary>
        /// 版本标志，2byte
        /// </summary>
        [ByteData(1)]
        public ushort Version { get; set; }

        /// <summary>
        /// 保留2字节
        /// </summary>
        [ByteData(2)]
        public ushort Breserved { get; set; }

        /// <summary>
        /// 客户编码 本文内置的客户编码如下：
        ///CH\0 560
        ///NDA 561
        ///CH\0 562
        ///NDA\0 769
        ///-      “NDAxxx” 表示型号为 NDAxxx 的设备可以正常访问。
        /// </summary>
        [ByteData(3)]
        public byte[] Customer { get; set; } = new byte[4];
    }
}
