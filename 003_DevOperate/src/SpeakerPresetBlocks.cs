using System;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 扬声器预设名称
    /// </summary>
    public class SPEAKER_PRESET_NAME
    {
        public int Index { get; set; }
        [ByteData(1)]
        public byte[] Name { get; set; } = new byte[64];
    }

    /// <summary>
    /// 扬声器预设锁定标志
    /// </summary>
    public class Speaker_Preset_Lock_Flag
    {
        public int Index { get; set; }
        [ByteData(1)]
        public UInt32 Flag { get; set; }
    }

    /// <summary>
    /// 一个扬声器预设：预设号和64字节的名称/密码数据
    /// </summary>
    public class SpeakPreset
    {
        [ByteData(1)]
        public UInt16 PresetNo { get; set; }
        [ByteData(2)]
        public byte[] Data { get; set; } = new byte[64];
    }

    /// <summary>
    /// 扬声器预设文件头，与 SpeakPreset 同结构
    /// </summary>
    public class SpeakPresetFile
    {
        [ByteData(1)]
        public UInt16 PresetNo { get; set; }
        [ByteData(2)]
        public byte[] Data { get; set; } = new byte[64];
    }

    /// <summary>
    /// 扬声器预设作用的通道
    /// </summary>
    public class SpeakPresetChannel
    {
        public string ModuleName { get; set; }
        [ByteData(1)]
        public UInt16 ChannelNo { get; set; }
    }

    /// <summary>
    /// 扬声器预设中的FIR数据
    /// </summary>
    public class SpkPresetFIRData
    {
    }

    /// <summary>
    /// 设备上的扬声器预设信息
    /// </summary>
    public class SpeakPresetInfo
    {
    }

    /// <summary>
    /// 删除扬声器预设
    /// </summary>
    public class SpeakPresetDelete
    {
    }
}
