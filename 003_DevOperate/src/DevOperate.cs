using AppHelper.Attributes;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace DevOperate
{
    /// <summary>
    /// 摄像头跟踪传声器配置命令
    /// 该结构用于从应用程序传递到硬件系统
    /// 描述了前置摄像头跟踪过程中对应的传声器
    /// 以及需要检查的摄像头参数
    /// </summary>
    public class CameraTrackMicSet
    {
        /// <summary>
        /// 跟踪开关0表示按顺序1表示跟踪
        /// </summary>
        [ByteData(1)]
        public byte OnOff { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 作为临时话者，传声器的顺序号（Mic1，Mic2,...,Mic18）
        /// [1-MicMax]
        /// </summary>
        [ByteData(2)]
        public byte MicNo { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 传声器优先级，优先跟踪（优先级由小到大排序）
        /// [1-MicMax]
        /// </summary>
        [ByteData(3)]
        public byte Priority { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 串口类型：RS-485（0），RS-232（1）
        /// </summary>
        [ByteData(4)]
        public byte SerialType { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头地址[0-255]
        /// </summary>
        [ByteData(5)]
        public byte CameraAddr { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头协议：SONY VISCA（0）、PELCO D（1）、PANASONIC（2）
        ///              SMPⅢ（3）、YAAN（4）、CGI（5）
        ///              LiliTech（6）、HITACHI（7）、JVC（8）
        ///              AD（9）
        /// </summary>
        [ByteData(6)]
        public byte Protocal { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 预置位号
        /// [0-255]，如果设置为256，摄像头不会跟踪换到新传声器
        /// </summary>
        [ByteData(7)]
        public byte PresetNo { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 未定义
        /// </summary>
        [ByteData(8)]
        public byte Reserved { [MethodImpl]get; [MethodImpl]set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// 跟踪通用参数设置
    /// </summary>
    public class CamTrackCommParamSet
    {
        /// <summary>
        /// 默认传声器
        /// </summary>
        [ByteData(1)]
        public byte DefaultMic { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 未定义
        /// </summary>
        [ByteData(2)]
        public byte Reserved1 { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 未定义
        /// </summary>
        [ByteData(3)]
        public byte Reserved2 { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        ///  未定义
        /// </summary>
        [ByteData(4)]
        public byte Reserved3 { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 传声器阈值
        /// </summary>
        [ByteData(5)]
        public float Threshold { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 顺序话语间最小时间（单位：秒）
        /// </summary>
        [ByteData(6)]
        public float SpeechSpace { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 转换时间
        /// </summary>
        [ByteData(7)]
        public float SwitchTime { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 间断时间
        /// </summary>
        [ByteData(8)]
        public float Duration { [MethodImpl]get; [MethodImpl]set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// 摄像头预置位设置
    /// </summary>
    public class CamPresetSet
    {
        /// <summary>
        /// 串口类型：RS-485（0），RS-232（1）
        /// </summary>
        [ByteData(1)]
        public byte SerialType { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头地址
        /// [0-255]，摄影机的唯一设备ID
        /// </summary>
        [ByteData(2)]
        public byte CameraAddr { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头协议：SONY VISCA（0）、PELCO D（1）、PANASONIC（2）
        ///              SMPⅢ（3）、YAAN（4）、CGI（5）
        ///              LiliTech（6）、HITACHI（7）、JVC（8）
        ///              AD（9）
        /// </summary>
        [ByteData(3)]
        public byte Protocal { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 预置类型：保存预置（0）、使用预置（1）
        /// </summary>
        [ByteData(4)]
        public byte PresetType { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 预置编号
        /// 0-255
        /// 使用预置时，如果预置编号是256，摄像头将跟踪旋转
        /// 在当前传声器阵列 
        /// </summary>
        [ByteData(5)]
        public byte PresetNo { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 未定义
        /// </summary>
        [ByteData(6)]
        public byte Reserved1 { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 未定义
        /// </summary>
        [ByteData(7)]
        public byte Reserved2 { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 未定义
        /// </summary>
        [ByteData(8)]
        public byte Reserved3 { [MethodImpl]get; [MethodImpl]set; }
    }

    /// <summary>
    /// 摄像头视圈设置
    /// </summary>
    public class CamIrisSet
    {
        /// <summary>
        /// 串口类型：RS-485（0），RS-232（1）
        /// </summary>
        [ByteData(1)]
        public byte SerialType { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头地址
        /// [0-255]，摄影机的唯一设备ID
        /// </summary>
        [ByteData(2)]
        public byte CameraAddr { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头协议：SONY VISCA（0）、PELCO D（1）、PANASONIC（2）
        ///              SMPⅢ（3）、YAAN（4）、CGI（5）
        ///              LiliTech（6）、HITACHI（7）、JVC（8）
        ///              AD（9）
        /// </summary>
        [ByteData(3)]
        public byte Protocal { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// Iris option byte, in the fourth and last position of the message. The first three
        /// positions hold serial type, camera address and protocol, in the same order as in
        /// CamPresetSet, CamFocusSet and CamZoomSet. Keep ByteData(4): changing the number moves
        /// the byte in the message the hardware reads.
        /// </summary>
        [ByteData(4)]
        public byte IrisOption { [MethodImpl]get; [MethodImpl]set; }
    }

    /// <summary>
    /// 摄像头焦点设置
    /// </summary>
    public class CamFocusSet
    {
        /// <summary>
        /// 串口类型：RS-485（0），RS-232（1）
        /// </summary>
        [ByteData(1)]
        public byte SerialType { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头地址
        /// [0-255]，摄影机的唯一设备ID
        /// </summary>
        [ByteData(2)]
        public byte CameraAddr { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头协议：SONY VISCA（0）、PELCO D（1）、PANASONIC（2）
        ///              SMPⅢ（3）、YAAN（4）、CGI（5）
        ///              LiliTech（6）、HITACHI（7）、JVC（8）
        ///              AD（9）
        /// </summary>
        [ByteData(3)]
        public byte Protocal { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// Focus option byte, in the fourth and last position, after the same serial type, camera
        /// address and protocol bytes as the iris and zoom commands. The ByteData number sets where
        /// the byte sits in the message, so it must stay 4 unless the hardware layout changes.
        /// </summary>
        [ByteData(4)]
        public byte FocusOption { [MethodImpl]get; [MethodImpl]set; }
    }

    /// <summary>
    /// 摄像头缩放控制设置
    /// </summary>
    public class CamZoomSet
    {
        /// <summary>
        /// 串口类型：RS-485（0），RS-232（1）
        /// </summary>
        [ByteData(1)]
        public byte SerialType { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头地址
        /// [0-255]，摄影机的唯一设备ID
        /// </summary>
        [ByteData(2)]
        public byte CameraAddr { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// 摄像头协议：SONY VISCA（0）、PELCO D（1）、PANASONIC（2）
        ///              SMPⅢ（3）、YAAN（4）、CGI（5）
        ///              LiliTech（6）、HITACHI（7）、JVC（8）
        ///              AD（9）
        /// </summary>
        [ByteData(3)]
        public byte Protocal { [MethodImpl]get; [MethodImpl]set; }
        /// <summary>
        /// Zoom option byte, in the fourth and last position, after the shared serial type, camera
        /// address and protocol bytes. As with the iris and focus commands, the number in ByteData
        /// fixes the position in the message, not the order of the properties in the class.
        /// </summary>
        [ByteData(4)]
        public byte ZoomOption { [MethodImpl]get; [MethodImpl]set; }
    }
}
