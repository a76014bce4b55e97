using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 摄像头动作设置包
    /// </summary>
    public class CamMotionSet
    {
        /// <summary>
        /// 序号类型: 1字节 (01),
        /// </summary>
        [ByteData(1)]
        public byte SerialType { get;  set; }
        /// <summary>
        /// 摄像头地址: 1字节 (02)
        /// </summary>
        [ByteData(2)]
        public byte CameraAddr { get;  set; }
        /// <summary>
        /// 协议: 1字节 (03)
        /// </summary>
        [ByteData(3)]
        public byte Protocal { get;  set; }
        /// <summary>
        /// 云台速度: 1字节 (04)
        /// </summary>
        [ByteData(4)]
        public byte CameraSpeed { get;  set; }
        /// <summary>
        /// 备用1: 1字节 (05)
        /// </summary>
        [ByteData(5)]
        public byte Reserved1 { get;  set; }
        /// <summary>
        /// 云台动作方向: 1字节 (06)
        /// </summary>
        [ByteData(6)]
        public byte MotionDir { get;  set; }
        /// <summary>
        /// 备用2: 1字节 (07)
        /// </summary>
        [ByteData(7)]
        public byte Reserved2 { get;  set; }
        /// <summary>
        /// 备用3: 1字节 (08)
        /// </summary>
        [ByteData(8)]
        public byte Reserved3 { get;  set; }
    }
}
