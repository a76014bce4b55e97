/*
 * Frame header classes: BaseMode for the network port, and BaseModeSingle for serial and USB,
 * which leaves out DevAddr1.
 */
using System;
using System.Runtime.InteropServices;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 网口帧头：产品ID、网口地址、设备地址、功能码，共12字节(小端)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BaseMode
    {
        [ByteData(1)]
        public UInt32 ProductID { get; set; }

        /// <summary>
        /// DevAddr1 is the field BaseModeSingle lacks, which is why the ByteData numbers there run
        /// only from 1 to 3.
        /// </summary>
        [ByteData(2)]
        public UInt32 DevAddr1 { get; set; }

        [ByteData(3)]
        public UInt16 DevAddr { get; set; }

        [ByteData(4)]
        public CFunIndex FunIndex { get; set; }
    }

    /// <summary>
    /// 串口和USB的帧头：不含网口地址，共8字节
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BaseModeSingle
    {
        [ByteData(1)]
        public UInt32 ProductID { get; set; }

        [ByteData(2)]
        public UInt16 DevAddr { get; set; }

        [ByteData(3)]
        public CFunIndex FunIndex { get; set; }
    }
}
