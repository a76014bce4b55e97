using AppHelper.Attributes;
using System;

namespace DevOperate
{
    /// <summary>
    /// Clone is shallow: MemberwiseClone copies Mode and every field inherited from InSrcModel, so
    /// any reference-typed inherited field stays shared with the copy.
    /// </summary>
    public class InSrc: InSrcModel, ICloneable
    {
        /// <summary>
        ///IIS信号；输入参数,9XX只有Mode0：24Bit I2S IN 48kHz;Mode2:16Bit I2S IN 48kHz
        /// </summary>
        private uint _mode;
        [ByteData(1), PresetData("Format")]
        public uint Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public object Clone() => this.MemberwiseClone();
    }

    /// <summary>
    /// Holds a single uint, so a Clone shares no state with the original.
    /// </summary>
    public class HiLevel : object, ICloneable
    {
        /// <summary>
        ///倒车音频信号,1XX	0:Disable	1:Rear Audio Detect
        /// </summary>
        private uint _Mode;
        [ByteData(1)]
        public uint Mode { get => _Mode; set => _Mode = value; }

        public object Clone() => this.MemberwiseClone();
    }

    public class AuxMd : object, ICloneable
    {
        /// <summary>
        /// 输入选择外AUX信号
        /// </summary>
        private uint _Mode;
        [ByteData(1)]
        public uint Mode { get => _Mode; set => _Mode = value; }

        public object Clone() => this.MemberwiseClone();
    }

    /// <summary>
    /// ByteData indices run 1 to 4 in declaration order; all four fields are bytes, so each value
    /// is limited to 0..255.
    /// </summary>
    public class OutMd : object, ICloneable
    {
        /// <summary>
        ///输出通道
        /// 8Ch Instead of 16 Ch:非0值时，8In Mode
        /// </summary>
        private byte _Chn;

        [ByteData(1)]
        public byte Chn
        {
            get => _Chn;
            set => _Chn = value;
        }
        /// <summary>
        /// 0:4In8Out;1:4In16Out
        /// </summary>
        private byte _Site;

        [ByteData(2)]
        public byte Site
        {
            get => _Site;
            set => _Site = value;
        }
        /// <summary>
        /// 0:2In8Out;1:2In16Out
        /// </summary>
        private byte _Side;
        [ByteData(3)]
        public byte Side
        {
            get => _Side;
            set => _Side = value;
        }
        /// <summary>
        /// Speaker Out：1~17：1.LF;2.RF;3.CF;4.Sub;5.Amp_A+LF_Drc;6.Amp_A-LF_Drc;7.Amp_B+RF_Drc;
        /// 8.Amp_B-RF_Drc;9.LR_Drc;10.RR_Drc;11.CF_Drc;12.LI_Drc;13.RI_Drc;14.LS_Drc;
        /// 15.RS_Drc;16.Horn;17.LR(Subwoofer3)
        /// </summary>
        private byte _Speaker;
        /// <summary>
        /// Speaker codes start at 1; the listed codes end at 17, and 0 has no listed meaning.
        /// </summary>
        [ByteData(4)]
        public byte Speaker
        {
            get => _Speaker;
            set => _Speaker = value;
        }

        public object Clone() => this.MemberwiseClone();
    }

    /// <summary>
    /// The same three level and decay fields reappear in InSrcAndMix at ByteData 8 to 10; a range
    /// change here should match there.
    /// </summary>
    public class InSrcMix : object, ICloneable
    {
        /// <summary>
        /// IIS信号，0~3
        /// 1:Master Mode	2:EQ Mode	3:DRC Mode
        /// </summary>
        private uint _Mode;
        [ByteData(1)]
        public uint Mode { get => _Mode; set => _Mode = value; }

        /// <summary>
        /// IIS信号测试切换的门限值
        /// 单位：De bB
        /// 设置值 -90.0~0.0
        /// </summary>
        private float _SignalThreshold;
        /// <summary>
        /// The -90.0 to 0.0 range is documented only; the setter stores any float without clamping.
        /// </summary>
        [ByteData(2)]
        public float SignalThreshold { get => _SignalThreshold; set => _SignalThreshold = value; }

        /// <summary>
        /// 缺失增益值
        /// 缺失动作之后的输出量
        /// 单位：De bB
        /// 设置值 -90.0~0.0
        /// </summary>
        private float _MasterDecayGain;
        [ByteData(3)]
        public float MasterDecayGain { get => _MasterDecayGain; set => _MasterDecayGain = value; }

        /// <summary>
        /// 缺失时间
        /// 判定缺失所需要的时间
        /// 单位：Sec
        /// 设置值 0.1 → 0.2 → 0.3 → 0.4 → 0.5 → 0.6 → 0.7 → 0.8 → 0.9 → 1.0 → 1.1 → 1.2→1.3 → 1.4 → 1.5
        /// </summary>
        private float _DecayTime;
        /// <summary>
        /// Fifteen 0.1 s steps from 0.1 to 1.5. These decimals are inexact as float, so match a
        /// step by nearest value rather than ==.
        /// </summary>
        [ByteData(4)]
        public float DecayTime { get => _DecayTime; set => _DecayTime = value; }

        public object Clone() => this.MemberwiseClone();
    }

    public class SpdifMd : object, ICloneable
    {
        /// <summary>
        ///输出SPDIF信号//Mode0:正常SPDIF信号输出,Mode1:8~15Ch经过DRC的SPDIF信号输出
        /// </summary>
        private uint _Mode;
        [ByteData(1)]
        public uint Mode { get => _Mode; set => _Mode = value; }

        public object Clone() => this.MemberwiseClone();
    }

    /// <summary>
    /// Every field is a value type, so Clone yields a fully independent copy.
    /// </summary>
    public class InSrcAndMix : object, ICloneable
    {
        /// <summary>
        ///Mode为0~15的时候,*9XX Single DSP=无切换	*9XX Dual DSP=无切换
        ///
        ///16:通道1	*9XX Single DSP=有切换	*9XX Dual DSP=无切换
        ///20:IIS	    *9XX Single DSP=无此配置*9XX Dual DSP=有切换
        ///21:AUX	    *9XX Single DSP=无此配置*9XX Dual DSP=有切换
        ///22:SPDIF	*9XX Single DSP=无此配置*9XX Dual DSP=有切换
        ///23:OFF	    *9XX Single DSP=无此配置*9XX Dual DSP=有切换
        ///
        ///当相应的 Input Channel_Digital”或者“Input Channel_Analog 指定于输出通道的时候，
        ///系统就会自动的采用16或者17的模式
        /// </summary>
        private byte _Mode;
        /// <summary>
        /// Mode is a byte here, unlike the uint Mode fields elsewhere, so codes above 255 cannot be
        /// stored; the listed codes end at 23.
        /// </summary>
        [ByteData(1)]
        public byte Mode { get => _Mode;  set => _Mode = value; }

        /// <summary>
        /// 数字信号→数字信号接口 0~3
        /// </summary>
        private byte _MixDigital;
        [ByteData(2)]
        public byte MixDigital{get => _MixDigital;set => _MixDigital = value;}

        /// <summary>
        /// 倒车→数字信号
        /// </summary>
        private byte _MixHiLevel;
        [ByteData(3)]
        public byte MixHiLevel{get => _MixHiLevel;set => _MixHiLevel = value;}

        /// <summary>
        /// 电话→数字信号
        /// </summary>
        private byte _MixPhone;
        [ByteData(4)]
        public byte MixPhone { get => _MixPhone; set => _MixPhone = value; }

        /// <summary>
        /// 外部AUX→数字信号,9XX计划无此选项；457和460选项
        /// 
        /// 输入外AUX1信号哪个通道可以处理		Off;Inch7;Inch8;Inch9;Inch10;Inch11;Inch12
        /// 1	SiRF Audio	通道1
        /// 2	SiRF IPod1	通道2
        /// 3	SiRF IPod2	通道3
        /// 4	SiRF Phone1	通道4
        /// 5	SiRF Phone2	通道5
        /// 6	SiRF Phone3	通道6
        /// 7	DAB			通道7
        /// 8	Ext Dec 1	通道8
        /// 9	Ext Dec 2	通道9
        /// 
        /// 输入切换通道为通道1		10~16
        /// 输入切换通道为通道7		7~15
        /// </summary>
        private byte _MixAux1;
        /// <summary>
        /// The listed values reach 16, which fits in a byte.
        /// </summary>
        [ByteData(5)]
        public byte MixAux1{get => _MixAux1;  set => _MixAux1 = value;}

        /// <summary>
        /// 外部AUX→数字信号,9XX计划无此选项；457和460选项
        /// </summary>
        private byte _MixAux2;
        [ByteData(6)]
        public byte MixAux2{get => _MixAux2;set => _MixAux2 = value;}

        /// <summary>
        /// 外部AUX→数字信号,9XX计划无此选项；457和460选项
        /// </summary>
        private byte _MixAux3;
        [ByteData(7)]
        public byte MixAux3{get => _MixAux3;set => _MixAux3 = value;}

        /// <summary>
        /// IIS信号测试切换的门限值
        /// 单位:De bB
        /// -90~0
        /// </summary>
        private float _SignalThreshold;
        [ByteData(8)]
        public float SignalThreshold{get => _SignalThreshold;set => _SignalThreshold = value;}

        /// <summary>
        /// 缺失增益值
        /// 缺失动作之后的输出量
        /// 单位：De bB
        /// 设置值 -90.0~0.0
        /// </summary>
        private float _MasterDecayGain;
        [ByteData(9)]
        public float MasterDecayGain{get => _MasterDecayGain;set => _MasterDecayGain = value;}

        /// <summary>
        /// 缺失时间
        /// 判定缺失所需要的时间
        /// 单位：Sec
        /// 设置值 0.1 → 0.2 → 0.3 → 0.4 → 0.5 → 0.6 → 0.7 → 0.8 → 0.9 → 1.0 → 1.1 → 1.2→1.3 → 1.4 → 1.5
        /// </summary>
        private float _DecayTime;
        [ByteData(10)]
        public float DecayTime{get => _DecayTime;set => _DecayTime = value;}

        public object Clone() => this.MemberwiseClone();
    }
    public class InputMode_460 : object, ICloneable
    {
        /// <summary>
        /// 24Bit M_IIS用于317；16Bit M_IIS用于657&316
        /// </summary>
        private uint _Mode;
        [ByteData(1)]
        public uint Mode { get => _Mode; set => _Mode = value; }

        public object Clone() => this.MemberwiseClone();
    }
}
