using AppHelper.Attributes;
using System;

namespace DevOperate
{
    /// <summary>
    /// 摄像头通道设置
    /// </summary>
    public class CameraChannelSet: ICloneable
    {
        /// <summary>
        /// 协议: 1字节 (001)
        /// </summary>
        [ByteData(1)]
        public byte Protocol { get;  set; }

        /// <summary>
        /// 优先级: 1字节 (002)
        /// </summary>
        [ByteData(2)]
        public byte Priority { get;  set; }
        /// <summary>
        /// 摄像头地址: 1字节 (003)
        /// </summary>
        [ByteData(3)]
        public byte Camera_Address { get;  set; }
        /// <summary>
        /// 预定义序号(云台): 1字节 (004)
        /// </summary>
        [ByteData(4)]
        public byte Preset_Position { get;  set; }
        /// <summary>
        /// 客户自定义命令下发 (005)
        /// </summary>
        [ByteData(5)]
        public byte[] Custom_CMD { get;  set; }

        /// <summary>
        /// Custom_CMD is an array, so the copy shares the same buffer. Writing its elements changes
        /// both objects.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
