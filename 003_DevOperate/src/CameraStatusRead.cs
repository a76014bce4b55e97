using AppHelper.Attributes;
using System;

namespace DevOperate
{
    /// <summary>
    /// 摄像头通道状态读取
    /// </summary>
    public class CameraStatusRead: ICloneable
    {
        /// <summary>
        /// 云台位置: 1字节 (021)
        /// </summary>
        [ByteData(1)]
        public byte Camera_Position { get;  set; }
        /// <summary>
        /// 实际通道名称: 1字节 (022)
        /// </summary>
        [ByteData(2)]
        public byte Act_Channel { get;  set; }
        /// <summary>
        /// 备用: 1字节 (023)
        /// </summary>
        [ByteData(3)]
        public byte Useless1 { get;  set; }
        /// <summary>
        /// 备用2
        /// </summary>
        [ByteData(4)]
        public byte Useless2 { get;  set; }

        /// <summary>
        /// Returns bit ch of Camera_Position as 0 or 1. For example, 0x05 gives 1 for ch 2 and 0
        /// for ch 1. Only ch 0 to 7 maps to bits of the byte.
        /// </summary>
        public byte GetBit(int ch)
        {
            return (byte)((Camera_Position & (0x01 << ch)) >> ch);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
