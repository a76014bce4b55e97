/*
 * Holds the in-memory state of one DSP device in the partial class DevMess. That state covers
 * per-channel parameter dictionaries keyed by channel-name strings, device-wide settings,
 * amplifier readings, preset data and meeting data. Most lookup methods take an Enum_Channel_Type
 * and switch to one of several parallel dictionaries, returning null (or 0 for counts) for any
 * type they do not list. For gain, delay, filter, compressor, PEQ and FIR data, the Spk or FIRHPF
 * branch hands out the _Clone dictionary, while the FIR bypass, FIR name and speaker preset
 * getters return the plain one. Clone makes a deep copy by a Newtonsoft JSON round trip, and
 * GetChannelOffset turns stored level and sample-rate data into a whole-decibel offset.
 */
using AppHelper;
using DevOperat;
using DevOperate.数据结构模型;
using DevOperate.数据结构模型.Meeting;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DevOperate
{
    /// <summary>
    /// 设备控制数据
    /// </summary>
    public partial class DevMess: ICloneable
    {
        /// <summary>
        /// AMPTemperatureCount, MaxInFirChunkCount, MaxOutFirChunkCount, hasChannelName and
        /// isChangeGain are public fields rather than properties. Newtonsoft serializes public
        /// fields by default, so Clone copies these along with the properties.
        /// </summary>
        public int AMPTemperatureCount;
        public int MaxInFirChunkCount;
        public int MaxOutFirChunkCount;
        public bool hasChannelName;
        public bool isChangeGain;

        #region 设备
        /// <summary>
        /// DSP版本
        /// </summary>
        public int Version { get; set; }
        /// <summary>
        /// 特殊Chunk数
        /// </summary>
        public Dictionary<string,uint[]> SpecialFirChunkCount { get; set; }
        /// <summary>
        /// 静音
        /// </summary>
        public DeviceStatus Status { get; set; }
        /// <summary>
        /// 功放输出开关
        /// </summary>
        public bool OutSwitch { get; set; }
        #endregion

        #region 系统

        /// <summary>
        /// 安装位置
        /// </summary>
        public BaseMode BaseMode { get; set; }

        #region 增益
        /// <summary>
        /// 主增益
        /// </summary>
        public ProGain MainGain { get; set; }
        #endregion
        /// <summary>
        /// 遥控
        /// </summary>
        public ProRemoteCtrl RemoteCtrl { get; set; }
        /// <summary>
        /// 数字信号库列表
        /// </summary>
        public Dictionary<string, ProDigitalSignal> DigitalSignalList { get; set; }
        #endregion

        #region 信号链
        /// <summary>
        /// 输入保护增益 Sel-SYS-ClipLimiterGain
        /// </summary>
        public ProGain G_Gain { get; set; }
        /// <summary>
        /// 输入保护增益限制 Sel-SYS-ClipLimiterGainReal
        /// </summary>
        public ProGainLimit G_GainLimit { get; set; }
        /// <summary>
        /// 输入总BYPAS
        /// </summary>
        public TotalBypass In_TotalBypas { get; set; }
        /// <summary>
        /// 输出总BYPAS
        /// </summary>
        public TotalBypass Out_TotalBypas { get; set; }
        /// <summary>
        /// 扬声器总BYPAS
        /// </summary>
        public TotalBypass Spk_TotalBypas { get; set; }
        /// <summary>
        /// 输入通道功能
        /// </summary>
        public List<ChannelFunction> Total_In_channelFunctions { get; set; }
        /// <summary>
        /// 输出通道功能
        /// </summary>
        public List<ChannelFunction> Total_Out_channelFunctions { get; set; }
        /// <summary>
        /// 输入通道功能列表
        /// </summary>
        public Dictionary<string, List<ChannelFunction>> In_channelFunction_List { get; set; }
        /// <summary>
        /// 输出通道功能列表
        /// </summary>
        public Dictionary<string, List<ChannelFunction>> Out_channelFunction_List { get; set; }
        /// <summary>
        /// 根据通道类型获取总Bypass数据
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public TotalBypass Get_TotalBypas_For_Type(Enum_Channel_Type type)
        {
            // Maps a channel type to its whole-chain bypass object. Only In, Out and Spk have one,
            // so Src, Final, FIRHPF and every later enum member fall through to the null below.
            switch (type)
            {
                case Enum_Channel_Type.In: return In_TotalBypas;
                case Enum_Channel_Type.Out: return Out_TotalBypas;
                case Enum_Channel_Type.Spk: return Spk_TotalBypas;
            }
            // Callers get null here, not an empty TotalBypass, so a result for an unmapped type
            // must be checked before use.
            return null;
        }
        #region FIRBps FIR旁路列表
        /// <summary>
        /// 输入FIRBps
        /// </summary>
        public Dictionary<string, ProBypass> FIRBps_In_List { get; set; }
        /// <summary>
        /// 扬声器FIRBps
        /// </summary>
        public Dictionary<string, ProBypass> FIRBps_Spk_List { get; set; }
        /// <summary>
        /// 扬声器FIRBps
        /// </summary>
        public Dictionary<string, ProBypass> FIRBps_Spk_List_Clone { get; set; }
        /// <summary>
        /// 根据通道类型获取带宽限制Bypass数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProBypass> Get_FIRBps_For_Type(Enum_Channel_Type type)
        {
            // Only input and speaker channels carry FIR bypass flags. Spk returns FIRBps_Spk_List
            // itself, not FIRBps_Spk_List_Clone, and the FIRHPF type that the speaker getters
            // further down use gets null here.
            switch (type)
            {
                case Enum_Channel_Type.In: return FIRBps_In_List;
                case Enum_Channel_Type.Spk: return FIRBps_Spk_List;
            }
            return null;

        }
        #endregion
        #region FIRName FIR名称列表
        /// <summary>
        /// 输入FIR名称
        /// </summary>
        public Dictionary<string, ProName64Bit> FIRName_In_List { get; set; }
        /// <summary>
        /// 扬声器FIR名称
        /// </summary>
        public Dictionary<string, ProName64Bit> FIRName_Spk_List { get; set; }
        /// <summary>
        /// 扬声器FIR名称
        /// </summary>
        public Dictionary<string, ProName64Bit> FIRName_Spk_List_Clone { get; set; }
        /// <summary>
        /// 根据通道类型获取带宽限制名称数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string,ProName64Bit> Get_FIRName_For_Type(Enum_Channel_Type type)
        {
            // Same mapping as Get_FIRBps_For_Type: In and Spk only, with Spk resolving to
            // FIRName_Spk_List rather than its _Clone. Any other type, FIRHPF included, gives
            // null.
            switch (type)
            {
                case Enum_Channel_Type.In: return FIRName_In_List;
                case Enum_Channel_Type.Spk: return FIRName_Spk_List;
            }
            return null;

        }
        #endregion
        #region 增益列表
        /// <summary>
        /// 来源增益
        /// </summary>
        public Dictionary<string, ProGain> Gain_Src_List { get; set; }
        /// <summary>
        /// 输入增益
        /// </summary>
        public Dictionary<string, ProGain> Gain_In_List { get; set; }
        /// <summary>
        /// 输出增益
        /// </summary>
        public Dictionary<string, ProGain> Gain_Out_List { get; set; }
        /// <summary>
        /// 扬声器增益
        /// </summary>
        public Dictionary<string, ProGain> Gain_Spk_List { get; set; }
        /// <summary>
        /// 扬声器增益克隆
        /// </summary>
        public Dictionary<string, ProGain> Gain_Spk_List_Clone { get; set; }
        /// <summary>
        /// 终端增益
        /// </summary>
        public Dictionary<string, ProGain> Gain_Final_List { get; set; }
        /// <summary>
        /// 根据通道类型获取增益数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProGain> Get_Gain_For_Type(Enum_Channel_Type type)
        {
            // Covers all five signal-chain stages. The Spk branch returns Gain_Spk_List_Clone, so
            // a caller editing speaker gains through this getter changes the clone and leaves
            // Gain_Spk_List as it was. FIRHPF and the later enum members return null.
            switch (type)
            {
                case Enum_Channel_Type.Src: return Gain_Src_List;
                case Enum_Channel_Type.In: return Gain_In_List;
                case Enum_Channel_Type.Out: return Gain_Out_List;
                // Gain_Spk_List is not returned by any branch and is reached only through its own
                // property.
                case Enum_Channel_Type.Spk: return Gain_Spk_List_Clone;
                case Enum_Channel_Type.Final: return Gain_Final_List;
            }
            return null;

        }
        #endregion
        #region 增益限制列表
        /// <summary>
        /// 来源限制数据集
        /// </summary>
        public Dictionary<string, ProGainLimit> Gain_Limit_Src_List { get; set; }
        /// <summary>
        /// 输入限制数据集
        /// </summary>
        public Dictionary<string, ProGainLimit> Gain_Limit_In_List { get; set; }
        /// <summary>
        /// 输出限制数据集
        /// </summary>
        public Dictionary<string, ProGainLimit> Gain_Limit_Out_List { get; set; }
        /// <summary>
        /// 扬声器限制数据集
        /// </summary>
        public Dictionary<string, ProGainLimit> Gain_Limit_Spk_List { get; set; }
        /// <summary>
        /// 终端限制数据集
        /// </summary>
        public Dictionary<string, ProGainLimit> Gain_Limit_Final_List { get; set; }
        /// <summary>
        /// 根据通道类型获取增益限制数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProGainLimit> Get_Gain_Limit_For_Type(Enum_Channel_Type type)
        {
            // Unlike Get_Gain_For_Type, the Spk branch here returns Gain_Limit_Spk_List directly,
            // since no clone of the limit set exists in this class. All five stages from Src to
            // Final are mapped; anything else yields null.
            switch (type)
            {
                case Enum_Channel_Type.Src: return Gain_Limit_Src_List;
                case Enum_Channel_Type.In: return Gain_Limit_In_List;
                case Enum_Channel_Type.Out: return Gain_Limit_Out_List;
                case Enum_Channel_Type.Spk: return Gain_Limit_Spk_List;
                case Enum_Channel_Type.Final: return Gain_Limit_Final_List;
            }
            return null;
        }
        #endregion
        #region 信号范围
        /// <summary>
        /// 来源信号范围
        /// </summary>
        public Dictionary<string, ProFloatVal> Signal_Range_Src_List { get; set; }
        /// <summary>
        /// 终端信号范围
        /// </summary>
        public Dictionary<string, ProFloatVal> Signal_Range_Final_List { get; set; }
        #endregion

        #region 通道名称
        /// <summary>
        /// 来源名称
        /// </summary>
        public Dictionary<string, string> SrcNames { get; set; }
        /// <summary>
        /// 输入名称
        /// </summary>
        public Dictionary<string, string> InputNames { get; set; }
        /// <summary>
        /// 输出名称
        /// </summary>
        public Dictionary<string, string> OutputNames { get; set; }
        /// <summary>
        /// 扬声器名称
        /// </summary>
        public Dictionary<string, string> SpkNames { get; set; }
        /// <summary>
        /// 终端名称
        /// </summary>
        public Dictionary<string, string> FinalNames { get; set; }
        /// <summary>
        /// 根据通道类型获取通道名数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, string> Get_Names_For_Type(Enum_Channel_Type type)
        {
            // Returns the editable name dictionary for a stage. Final has FinalNames but no branch
            // here, so Final returns null together with FIRHPF and the later members;
            // Get_ChannelNames_For_Type does cover Final for the system-defined names.
            switch (type)
            {
                case Enum_Channel_Type.Src: return SrcNames;
                case Enum_Channel_Type.In: return InputNames;
                case Enum_Channel_Type.Out: return OutputNames;
                case Enum_Channel_Type.Spk: return SpkNames;
            }
            return null;

        }

        /// <summary>
        /// 虚拟输入名称
        /// </summary>
        public Dictionary<string, string> Virtual_InputNames { get; set; }
        /// <summary>
        /// 虚拟输出名称
        /// </summary>
        public Dictionary<string, string> Virtual_OutputNames { get; set; }
        #endregion
        #region 系统定义通道名称
        /// <summary>
        /// 系统定义来源通道名称
        /// </summary>
        public Dictionary<string, ProChanel_Name_Set> Src_ChannelNames { get; set; }
        /// <summary>
        /// 系统定义输入通道名称
        /// </summary>
        public Dictionary<string, ProChanel_Name_Set> In_ChannelNames { get; set; }
        /// <summary>
        /// 系统定义输出通道名称
        /// </summary>
        public Dictionary<string, ProChanel_Name_Set> Out_ChannelNames { get; set; }
        /// <summary>
        /// 系统定义扬声器通道名称
        /// </summary>
        public Dictionary<string, ProChanel_Name_Set> Spk_ChannelNames { get; set; }
        /// <summary>
        /// 系统定义终端通道名称
        /// </summary>
        public Dictionary<string, ProChanel_Name_Set> Final_ChannelNames { get; set; }

        /// <summary>
        /// Returns the system-defined name sets for the five stages Src, In, Out, Spk and Final,
        /// and null for every other type. Each dictionary is returned by reference, so entries
        /// added by the caller go into the stored set.
        /// </summary>
        public Dictionary<string, ProChanel_Name_Set> Get_ChannelNames_For_Type(Enum_Channel_Type type)
        {
            switch (type)
            {
                case Enum_Channel_Type.Src: return Src_ChannelNames;
                case Enum_Channel_Type.In: return In_ChannelNames;
                case Enum_Channel_Type.Out: return Out_ChannelNames;
                case Enum_Channel_Type.Spk: return Spk_ChannelNames;
                case Enum_Channel_Type.Final: return Final_ChannelNames;
            }
            return null;
        }
        #endregion
        #region 输入输出AEC通道名称
        /// <summary>
        /// 输入输出AEC通道名称
        /// </summary>
        public Dictionary<string, ProAEC_Channel_Set> AEC_Channel_Set { get; set; }
        /// <summary>
        /// 输入输出ANC通道名称
        /// </summary>
        public Dictionary<string, ProANC_Channel_Set> ANC_Channel_Set { get; set; }

        /// <summary>
        /// Holds the same ProANC_Channel_Set element type as ANC_Channel_Set, keyed by string like
        /// the other per-channel dictionaries, and is read only through this property.
        /// </summary>
        public Dictionary<string, ProANC_Channel_Set> AFC_REF_CHN_Set { get; set; }
        /// <summary>
        /// 输入输出混响名称
        /// </summary>
        public Dictionary<string, ProEcho_Reverb_Channel_Set> Echo_Reverb_Channel_Set { get; set; }

        #endregion
        #region 自动混音AEC通道名称
        /// <summary>
        /// 自动混音AEC通道名称
        /// </summary>
        public ProAEC_Channel_Set AEC_AutoMix { get; set; }
        /// <summary>
        /// 自动混音ANC通道名称
        /// </summary>
        public ProANC_Channel_Set ANC_AutoMix { get; set; }
        /// <summary>
        /// 自动混音混响通道名称
        /// </summary>
        public ProEcho_Reverb_Channel_Set Echo_Reverb_AutoMix { get; set; }
        #endregion
        #region AEC声音检测电平
        /// <summary>
        /// AEC声音检测电平
        /// </summary>
        public ProAEC_Level_Set AEC_Level_Set { get; set; }
        /// <summary>
        /// ANC声音检测电平
        /// </summary>
        public ProAEC_Level_Set ANC_Level_Set { get; set; }
        #endregion

        #region 麦克风相关
        /// <summary>
        /// 输入采集麦克风通道下声音占比
        /// </summary>
        public ProAI_AFCANS AI_AFC { get; set; }
        /// <summary>
        /// 降噪值
        /// </summary>
        public ProAI_AFCANS AI_ANS_ANC { get; set; }
        /// <summary>
        /// 回声消除值
        /// </summary>
        public ProAI_AFCANS AI_ANS_AEC { get; set; }
        /// <summary>
        /// 输入采集AEC通道下声音占比
        /// </summary>
        public ProAI_AFCANS AI_AEC { get; set; }
        /// <summary>
        /// 输出采集AEC通道下声音占比
        /// </summary>
        public ProAI_AFCANS AI_AGC_AEC { get; set; }
        /// <summary>
        /// 输出采集ANC通道下声音占比
        /// </summary>
        public ProAI_AFCANS AI_AGC_ANC { get; set; }
        /// <summary>
        /// 信号检测
        /// </summary>
        public Dictionary<string, ProSignal_Presence> SignalPresence { get; set; }
        #endregion

        #region 时延参数
        /// <summary>
        /// 来源时延数据集
        /// </summary>
        public Dictionary<string, ProDelay> Delay_Src_List { get; set; }
        /// <summary>
        /// 输入时延数据集
        /// </summary>
        public Dictionary<string, ProDelay> Delay_In_List { get; set; }
        /// <summary>
        /// 输出时延数据集
        /// </summary>
        public Dictionary<string, ProDelay> Delay_Out_List { get; set; }
        /// <summary>
        /// 扬声器时延数据集
        /// </summary>
        public Dictionary<string, ProDelay> Delay_Spk_List { get; set; }
        /// <summary>
        /// 扬声器时延数据集
        /// </summary>
        public Dictionary<string, ProDelay> Delay_Spk_List_Clone { get; set; }
        /// <summary>
        /// 根据通道类型获取延时数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProDelay> Get_Delay_For_Type(Enum_Channel_Type type)
        {
            // Input and output delays come from their own lists, but the speaker delays are
            // reached through FIRHPF, not Spk, and resolve to Delay_Spk_List_Clone.
            // Enum_Channel_Type.Spk and Final fall through to null, and Delay_Spk_List is not
            // returned by any branch.
            switch (type)
            {
                case Enum_Channel_Type.Src: return Delay_Src_List;
                case Enum_Channel_Type.In: return Delay_In_List;
                case Enum_Channel_Type.Out: return Delay_Out_List;
                case Enum_Channel_Type.FIRHPF: return Delay_Spk_List_Clone;
            }
            return null;
        }
        #endregion

        #region 输入电平表
        /// <summary>
        /// 输入电平表
        /// </summary>
        public Dictionary<string, ProDspVu> DspVuList { get; set; }
        /// <summary>
        /// 电平表来源
        /// </summary>
        public Dictionary<string, ProVu> Vu_Src_List { get; set; }
        /// <summary>
        /// 电平表输入
        /// </summary>
        public Dictionary<string, ProVu> Vu_In_List { get; set; }
        /// <summary>
        /// 电平表扬声器
        /// </summary>
        public Dictionary<string, ProVu> Vu_Spk_List { get; set; }
        /// <summary>
        /// 电平表终端
        /// </summary>
        public Dictionary<string, ProVu> Vu_Final_List { get; set; }
        /// <summary>
        /// 根据通道类型获取电平表数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProVu> Get_Vu_For_Type(Enum_Channel_Type type)
        {
            // Maps all five stages to their meter dictionaries. Vu_Out_List is declared further
            // down the class; member order does not matter in C#, so the Out branch reads it like
            // the others. DspVuList and the Limiter_VU lists are not reached from here.
            switch (type)
            {
                case Enum_Channel_Type.Src: return Vu_Src_List;
                case Enum_Channel_Type.In: return Vu_In_List;
                case Enum_Channel_Type.Out: return Vu_Out_List;
                case Enum_Channel_Type.Spk: return Vu_Spk_List;
                case Enum_Channel_Type.Final: return Vu_Final_List;
            }
            return null;
        }
        /// <summary>
        /// 输入限制电平表
        /// </summary>
        public Dictionary<string, LimitVU> Limiter_VU_List { get; set; }
        /// <summary>
		/// 输出电平表
		/// </summary>
		public Dictionary<string, ProVu> Vu_Out_List { get; set; }
        /// <summary>
        /// 输出限制电平表
        /// </summary>
        public Dictionary<string, LimitVU> Limiter_VU_Out_List { get; set; }
        /// <summary>
        /// 扬声器限制电平表
        /// </summary>
        public Dictionary<string, LimitVU> Limiter_VU_Spk_List { get; set; }
        /// <summary>
        /// 终端限制平表
        /// </summary>
        public Dictionary<string, LimitVU> Limiter_VU_Final_List { get; set; }
        /// <summary>
        /// 根据通道类型获取限制电平表数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, LimitVU> Limiter_VU_For_Type(Enum_Channel_Type type)
        {
            // The limiter meter getter has no Src branch. In maps to Limiter_VU_List (no _In
            // suffix), Out, Spk and Final map to their suffixed lists, and Src or any other type
            // returns null.
            switch (type)
            {
                case Enum_Channel_Type.In: return Limiter_VU_List;
                case Enum_Channel_Type.Out: return Limiter_VU_Out_List;
                case Enum_Channel_Type.Spk: return Limiter_VU_Spk_List;
                case Enum_Channel_Type.Final: return Limiter_VU_Final_List;
            }
            return null;
        }
        #endregion

        #region HPF高通滤波器
        /// <summary>
        /// HPF高通滤波器
        /// </summary>
        public Dictionary<string, ProHlpf> Hpf_In_List { get; set; }
        /// <summary>
        /// HPF高通滤波器
        /// </summary>
        public Dictionary<string, ProHlpf> Hpf_Out_List { get; set; }
        /// <summary>
        /// HPF高通滤波器
        /// </summary>
        public Dictionary<string, ProHlpf> Hpf_Spk_List { get; set; }
        /// <summary>
        /// HPF高通滤波器
        /// </summary>
        public Dictionary<string, ProHlpf> Hpf_Spk_List_Clone { get; set; }
        /// <summary>
        /// 根据通道类型获取HPF数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProHlpf> Get_Hpf_For_Type(Enum_Channel_Type type)
        {
            // High-pass lookup: In and Out return their lists, and the speaker set is reached only
            // through FIRHPF, giving Hpf_Spk_List_Clone. Spk itself, Src and Final return null,
            // and Hpf_Spk_List is not returned here.
            switch (type)
            {
                case Enum_Channel_Type.In: return Hpf_In_List;
                case Enum_Channel_Type.Out: return Hpf_Out_List;
                case Enum_Channel_Type.FIRHPF: return Hpf_Spk_List_Clone;
            }
            return null;
        }
        #endregion

        #region LPF低通滤波器
        /// <summary>
        /// LPF低通滤波器
        /// </summary>
        public Dictionary<string, ProHlpf> Lpf_In_List { get; set; }
        /// <summary>
        /// LPF低通滤波器
        /// </summary>
        public Dictionary<string, ProHlpf> Lpf_Out_List { get; set; }
        /// <summary>
        /// LPF低通滤波器
        /// </summary>
        public Dictionary<string, ProHlpf> Lpf_Spk_List { get; set; }
        /// <summary>
        /// LPF低通滤波器
        /// </summary>
        public Dictionary<string, ProHlpf> Lpf_Spk_List_Clone { get; set; }
        /// <summary>
        /// 根据通道类型获取LPF数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProHlpf> Get_Lpf_For_Type(Enum_Channel_Type type)
        {
            // Mirrors Get_Hpf_For_Type for the low-pass sets, including the
            // FIRHPF-to-Lpf_Spk_List_Clone branch, so the two getters keep the same type-to-list
            // mapping.
            switch (type)
            {
                case Enum_Channel_Type.In: return Lpf_In_List;
                case Enum_Channel_Type.Out: return Lpf_Out_List;
                case Enum_Channel_Type.FIRHPF: return Lpf_Spk_List_Clone;
            }
            return null;
        }
        #endregion

        #region Mixer混音器
        /// <summary>
        /// 手动 混音器
        /// </summary>
        public Dictionary<string, ProMixer> MixerList { get; set; }
        /// <summary>
        /// 自动混音 混音器
        /// </summary>
        public Dictionary<string, ProMixer> AutoMix_MixerList { get; set; }
        /// <summary>
        /// AEC混音器
        /// </summary>
        public Dictionary<string, ProMixer> AEC_MixerList { get; set; }
        /// <summary>
        /// ANC混音器
        /// </summary>
        public Dictionary<string, ProMixer> ANC_MixerList { get; set; }
        /// <summary>
        /// 输入混音器
        /// </summary>
        public Dictionary<string, ProMixer> MixerInList { get; set; }
        /// <summary>
        /// 输出混音器
        /// </summary>
        public Dictionary<string, ProMixer> MixerOutList { get; set; }
        /// <summary>
        /// MixerMask
        /// </summary>
        public Dictionary<string, ProMixerMask> MixerMaskList { get; set; }
        /// <summary>
        /// 根据通道类型获取混音器数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProMixer> Get_Mixer_For_Type(Enum_Channel_Type type)
        {
            // Src maps to the manual MixerList, and In and Out map to MixerInList and
            // MixerOutList. The automix, AEC and ANC mixer sets and MixerMaskList have no branch
            // and are reached only through their properties.
            switch (type)
            {
                case Enum_Channel_Type.Src: return MixerList;
                case Enum_Channel_Type.In: return MixerInList;
                case Enum_Channel_Type.Out: return MixerOutList;
            }
            return null;
        }
        #endregion

        #region NoiseGate噪声门
        /// <summary>
        /// 噪声门
        /// </summary>
        public Dictionary<string, ProRmsDrc> NoiseGateList { get; set; }
        /// <summary>
        /// 根据通道获取噪声门
        /// </summary>
        /// <param name="Channel"></param>
        /// <returns></returns>
        public ProRmsDrc Get_NG_For_Type(string Channel)
        {
            // Looks up one channel's noise gate by key. A missing key yields a fresh ProRmsDrc
            // that is not added to NoiseGateList, so values written into it are not kept.
            // NoiseGateList must be set, since the call throws on a null dictionary, and Channel
            // must be non-null, since ContainsKey throws on a null key.
            return NoiseGateList.ContainsKey(Channel) ? NoiseGateList[Channel] : new ProRmsDrc();
        }

        /// <summary>
        /// 噪声门Bypass
        /// </summary>
        public Dictionary<string, ProBypass> NgBypassList { get; set; }
        /// <summary>
        /// 获取噪声门Bypass
        /// </summary>
        /// <returns>噪声门Bypass</returns>
        public ProBypass Get_NG_Bypass_For_Type(string Channel)
        {
            // Same fallback as Get_NG_For_Type: an absent channel gets a new ProBypass as built by
            // its constructor, and that object is never stored back into NgBypassList.
            return NgBypassList.ContainsKey(Channel) ? NgBypassList[Channel] : new ProBypass();
        }
        #endregion

        #region ExtendGate延伸
        /// <summary>
        /// 延伸
        /// </summary>
        public Dictionary<string, ProRmsDrc> ExtendList { get; set; }
        /// <summary>
        /// 根据通道获取延伸
        /// </summary>
        /// <param name="Channel"></param>
        /// <returns></returns>
        public ProRmsDrc Get_Extend_For_Type(string Channel)
        {
            // Reads ExtendList with the same contains-then-index pattern, returning a detached
            // ProRmsDrc for unknown channels. ExtendList must be assigned before the first call.
            return ExtendList.ContainsKey(Channel) ? ExtendList[Channel] : new ProRmsDrc();
        }

        /// <summary>
        /// 延伸Bypass
        /// </summary>
        public Dictionary<string, ProBypass> ExtendBypassList { get; set; }
        /// <summary>
        /// 获取延伸Bypass
        /// </summary>
        /// <returns>延伸Bypass</returns>
        public ProBypass Get_Extend_Bypass_For_Type(string Channel)
        {
            // An unknown channel gets a new ProBypass that lives outside ExtendBypassList, so
            // toggling it changes nothing stored.
            return ExtendBypassList.ContainsKey(Channel) ? ExtendBypassList[Channel] : new ProBypass();
        }
        #endregion

        #region Comp压缩器
        /// <summary>
        /// 输入压缩
        /// </summary>
        public Dictionary<string, ProRmsDrc> Comp_In_List { get; set; }
        /// <summary>
        /// 输出压缩
        /// </summary>
        public Dictionary<string, ProRmsDrc> Comp_Out_List { get; set; }
        /// <summary>
        /// 扬声器压缩
        /// </summary>
        public Dictionary<string, ProRmsDrc> Comp_Spk_List { get; set; }
        /// <summary>
        /// 扬声器压缩
        /// </summary>
        public Dictionary<string, ProRmsDrc> Comp_Spk_List_Clone { get; set; }
        /// <summary>
        /// 根据通道类型获取压缩器数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProRmsDrc> Get_Comp_For_Type(Enum_Channel_Type type)
        {
            // Type-level compressor lookup for In, Out and FIRHPF, where the speaker branch goes
            // to Comp_Spk_List_Clone. Spk and any other type return null. The two-argument
            // overload below uses the same mapping but never returns null.
            switch (type)
            {
                case Enum_Channel_Type.In: return Comp_In_List;
                case Enum_Channel_Type.Out: return Comp_Out_List;
                case Enum_Channel_Type.FIRHPF: return Comp_Spk_List_Clone;
            }
            return null;
        }
        /// <summary>
        /// 根据通道类型及通道名获取压缩器数据集
        /// </summary>
        /// <param name="type"></param>
        /// <param name="Channel"></param>
        /// <returns></returns>
        public ProRmsDrc Get_Comp_For_Type(Enum_Channel_Type type,string Channel)
        {
            // Picks the dictionary by type and then the channel by key. A missing channel gives a
            // new ProRmsDrc, and a type outside In, Out and FIRHPF also falls through to a new
            // ProRmsDrc at the end, not null as in the one-argument overload. For example, (In,
            // "In1") returns Comp_In_List["In1"] when that key exists, while (Spk, "In1") returns
            // a fresh object. The chosen dictionary must be non-null.
            switch (type)
            {
                case Enum_Channel_Type.In: return Comp_In_List.ContainsKey(Channel)? Comp_In_List[Channel] : new ProRmsDrc();
                case Enum_Channel_Type.Out: return Comp_Out_List.ContainsKey(Channel) ? Comp_Out_List[Channel] : new ProRmsDrc();
                case Enum_Channel_Type.FIRHPF: return Comp_Spk_List_Clone.ContainsKey(Channel) ? Comp_Spk_List_Clone[Channel] : new ProRmsDrc();
            }
            return new ProRmsDrc();
        }


        #region 压缩器Bypass
        /// <summary>
        /// 压缩器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> CompBypass_In_List { get; set; }
        /// <summary>
        /// 输出压缩器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> CompBypass_Out_List { get; set; }
        /// <summary>
        /// 扬声器压缩器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> CompBypass_Spk_List { get; set; }
        /// <summary>
        /// 扬声器压缩器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> CompBypass_Spk_List_Clone { get; set; }
        /// <summary>
        /// 获取对应通道类型压缩器Bypass
        /// </summary>
        /// <returns>压缩器Bypass</returns>
        public Dictionary<string, ProBypass> Get_Comp_Bypass_For_Type(Enum_Channel_Type type)
        {
            // Bypass counterpart of Get_Comp_For_Type, with the same In, Out and FIRHPF mapping
            // onto CompBypass_In_List, CompBypass_Out_List and CompBypass_Spk_List_Clone, and null
            // for the rest.
            switch (type)
            {
                case Enum_Channel_Type.In: return CompBypass_In_List;
                case Enum_Channel_Type.Out: return CompBypass_Out_List;
                case Enum_Channel_Type.FIRHPF: return CompBypass_Spk_List_Clone;
            }
            return null;
        }
        /// <summary>
        /// 获取对应通道类型、通道的压缩器Bypass
        /// </summary>
        /// <returns>压缩器Bypass</returns>
        public ProBypass Get_Comp_Bypass_For_Type(Enum_Channel_Type type,string Channel)
        {
            // Same two-step lookup as the ProRmsDrc overload, returning a fresh ProBypass for an
            // unknown type or channel. That object is not stored, so toggling it has no effect on
            // any list.
            switch (type)
            {
                case Enum_Channel_Type.In: return CompBypass_In_List.ContainsKey(Channel) ? CompBypass_In_List[Channel] : new ProBypass();
                case Enum_Channel_Type.Out: return CompBypass_Out_List.ContainsKey(Channel) ? CompBypass_Out_List[Channel] : new ProBypass();
                case Enum_Channel_Type.FIRHPF: return CompBypass_Spk_List_Clone.ContainsKey(Channel) ? CompBypass_Spk_List_Clone[Channel] : new ProBypass();
            }
            return new ProBypass();
        }
        #endregion
        #endregion

        #region AGC增益
        /// <summary>
        /// AGC增益
        /// </summary>
        public Dictionary<string, ProAGC> AGCList { get; set; }
        /// <summary>
        /// AGC增益Bypass
        /// </summary>
        public Dictionary<string, ProBypass> AGCBypassList { get; set; }
        #endregion

        #region Clip限幅器
        /// <summary>
        /// 限幅器
        /// </summary>
        public Dictionary<string, ProPeakDrc> ClipList { get; set; }
        /// <summary>
        /// 限幅器
        /// </summary>
        public Dictionary<string, ProPeakDrc> ClipList_Clone { get; set; }
        /// <summary>
        /// 获取通道所对应限幅器
        /// </summary>
        /// <returns>限幅器</returns>
        public ProPeakDrc Get_Clip_For_Type(string Channel)
        {
            // Reads the plain ClipList, not ClipList_Clone. An unknown channel gets a new
            // ProPeakDrc that stays outside the dictionary.
            return ClipList.ContainsKey(Channel) ? ClipList[Channel] : new ProPeakDrc();
        }
        /// <summary>
        /// 限幅器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> ClipBypassList { get; set; }
        /// <summary>
        /// 限幅器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> ClipBypassList_Clone { get; set; }
        /// <summary>
        /// 获取通道所对应限幅器Bypass
        /// </summary>
        /// <returns>限幅器Bypass</returns>
        public ProBypass Get_Clip_Bypass_For_Type(string Channel)
        {
            // Reads ClipBypassList, not ClipBypassList_Clone, and falls back to a detached
            // ProBypass when the key is absent.
            return ClipBypassList.ContainsKey(Channel) ? ClipBypassList[Channel] : new ProBypass();
        }
        /// <summary>
        /// 功放输出模式
        /// </summary>
        public Dictionary<string, ProAMPOutMode> AMPOutModeList { get; set; }
        #endregion

        #region 噪声来源
        /// <summary>
        /// 噪声源放置
        /// </summary>
        public ProInputMode NoiseMux { get; set; }
        /// <summary>
        /// 音频噪声发生器
        /// </summary>
        public Dictionary<string, ProInputMode> AudioNoiseList { get; set; }
        /// <summary>
        /// 噪声源混合器控制
        /// </summary>
        public Dictionary<string, ProInputMode> InputModeList { get; set; }
        #endregion

        #region Peq
        /// <summary>
        /// 输入Peq参数
        /// </summary>
        public Dictionary<string, ProPeq[]> Peq_In_List { get; set; }
        /// <summary>
        /// 输出Peq参数
        /// </summary>
        public Dictionary<string, ProPeq[]> Peq_Out_List { get; set; }
        /// <summary>
        /// 扬声器Peq参数
        /// </summary>
        public Dictionary<string, ProPeq[]> Peq_Spk_List { get; set; }
        /// <summary>
        /// 扬声器Peq参数
        /// </summary>
        public Dictionary<string, ProPeq[]> Peq_Spk_List_Clone { get; set; }
        /// <summary>
        /// 根据类型获取Peq参数
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProPeq[]> Get_PEQ_For_Type(Enum_Channel_Type type)
        {
            // PEQ arrays per channel: In and Out map to their lists, and the speaker arrays map to
            // Peq_Spk_List_Clone via FIRHPF. The arrays are returned by reference, so editing a
            // ProPeq element changes the stored data. Get_Peq_Count_For_Type uses the same three
            // types.
            switch (type)
            {
                case Enum_Channel_Type.In: return Peq_In_List;
                case Enum_Channel_Type.Out: return Peq_Out_List;
                case Enum_Channel_Type.FIRHPF: return Peq_Spk_List_Clone;
            }
            return null;
        }
        #endregion

        #region 均衡器Bypass
        /// <summary>
        /// 均衡器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> EQBypass_In_List { get; set; }
        /// <summary>
        /// 均衡器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> EQBypass_Out_List { get; set; }
        /// <summary>
        /// 均衡器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> EQBypass_Spk_List { get; set; }
        /// <summary>
        /// 均衡器Bypass
        /// </summary>
        public Dictionary<string, ProBypass> EQBypass_Spk_List_Clone { get; set; }
        /// <summary>
        /// 获取对应通道类型均衡器Bypass
        /// </summary>
        /// <returns>均衡器Bypass</returns>
        public Dictionary<string, ProBypass> Get_EQ_Bypass_For_Type(Enum_Channel_Type type)
        {
            // Equalizer bypass lookup with the same In, Out and FIRHPF mapping as the PEQ getter,
            // FIRHPF giving EQBypass_Spk_List_Clone. EQBypass_Spk_List is not returned here.
            switch (type)
            {
                case Enum_Channel_Type.In: return EQBypass_In_List;
                case Enum_Channel_Type.Out: return EQBypass_Out_List;
                case Enum_Channel_Type.FIRHPF: return EQBypass_Spk_List_Clone;
            }
            return null;
        }
        #endregion


        #region 扬声器参数配置滤波器参数
        /// <summary>
        /// Deq
        /// </summary>
        public Dictionary<string, ProDeq[]> DeqList { get; set; }
        /// <summary>
        /// Deq
        /// </summary>
        public Dictionary<string, ProDeq[]> Deq_Spk_List { get; set; }

        /// <summary>
        /// Deq
        /// </summary>
        public Dictionary<string, ProDeq[]> Deq_Spk_List_Clone { get; set; }
        /// <summary>
        /// 根据类型获取Deq参数
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProDeq[]> Get_DEQ_For_Type(Enum_Channel_Type type)
        {
            // The input and output DEQ blocks (keyed In1, Out1) and FIRHPF share DeqList (not
            // Deq_Spk_List or its _Clone); an input or output panel gets the channels of its type.
            switch (type)
            {
                case Enum_Channel_Type.In:
                // In and Out share one branch. Where keeps the entries whose key begins with the
                // enum member's name, so In keeps keys such as In1 and Out keeps Out1, and
                // ToDictionary copies them into a new dictionary on every call. Adding or removing
                // keys in the result does not touch DeqList, but the ProDeq[] arrays are the same
                // instances. A null DeqList returns null through the ?. chain.
                case Enum_Channel_Type.Out: return DeqList?.Where(p => p.Key.StartsWith(type.ToString())).ToDictionary(p => p.Key, p => p.Value);
                // FIRHPF gets the unfiltered DeqList object itself, so key changes made through
                // this result do reach the stored dictionary.
                case Enum_Channel_Type.FIRHPF: return DeqList;
            }
            return null;
        }
        /// <summary>
        /// Deq源
        /// </summary>
        public Dictionary<string, ProInSrc> Deq_Section_List { get; set; }
        /// <summary>
        /// Deq源
        /// </summary>
        public Dictionary<string, ProInSrc> Deq_Section_Spk_List { get; set; }
        /// <summary>
        /// 根据类型获取Deq源
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProInSrc> Get_DEQ_Section_For_Type(Enum_Channel_Type type)
        {
            // Only FIRHPF has a DEQ source set, returning Deq_Section_List. Deq_Section_Spk_List
            // is not reached from this getter, and all other types return null.
            switch (type)
            {
                case Enum_Channel_Type.FIRHPF: return Deq_Section_List;
            }
            return null;
        }

        #endregion

        #region 白噪声
        /// <summary>
        /// 正弦波
        /// </summary>
        public ProSineWave DevSineWave { get; set; }
        /// <summary>
        /// 正弦波
        /// </summary>
        public ProPinkNoise DevSineWave_DAP { get; set; }
        /// <summary>
        /// 粉红噪声
        /// </summary>
        public ProPinkNoise DevPinkNoise { get; set; }
        /// <summary>
        /// 白噪声
        /// </summary>
        public ProWhiteNoise DevWhiteNoise { get; set; }
        #endregion

        #region Peq频点数
        /// <summary>
        /// 输入Peq参数
        /// </summary>
        public int InPeqCount { get; set; }
        /// <summary>
        /// 输出Peq参数
        /// </summary>
        public int OutPeqCount { get; set; }
        /// <summary>
        /// 扬声器Peq参数
        /// </summary>
        public int SpkPeqCount { get; set; }
        /// <summary>
        /// 根据类型获取Peq数量长度
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int Get_Peq_Count_For_Type(Enum_Channel_Type type)
        {
            // Returns the PEQ band count for In, Out or FIRHPF from the matching int property. Any
            // other type, Spk included, returns 0, so a loop bounded by this count runs no times.
            switch (type)
            {
                case Enum_Channel_Type.In: return InPeqCount;
                case Enum_Channel_Type.Out: return OutPeqCount;
                case Enum_Channel_Type.FIRHPF: return SpkPeqCount;
            }
            return 0;
        }
        #endregion

        #endregion
        #region 通道数量
        /// <summary>
        /// 来源数量
        /// </summary>
        public int SrcNum { get; set; }
        /// <summary>
        /// 输入数量
        /// </summary>
        public int InputNum { get; set; }
        /// <summary>
        /// 输出数量
        /// </summary>
        public int OutputNum { get; set; }
        /// <summary>
        /// 扬声器数量
        /// </summary>
        public int SpkNum { get; set; }
        /// <summary>
        /// 终端数量
        /// </summary>
        public int FinalNum { get; set; }
        /// <summary>
        /// 根据类型获取通道数量
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int Get_Chan_Num_For_Type(Enum_Channel_Type type)
        {
            // Channel count per stage, with all five stages mapped. FIRHPF, the virtual types and
            // the dialog groups return 0 rather than throwing, so 0 is the only sign of an
            // unmapped type.
            switch (type)
            {
                case Enum_Channel_Type.Src: return SrcNum;
                case Enum_Channel_Type.In: return InputNum;
                case Enum_Channel_Type.Out: return OutputNum;
                case Enum_Channel_Type.Spk: return SpkNum;
                case Enum_Channel_Type.Final: return FinalNum;
            }
            return 0;
        }

        #endregion

        #region 开机预置和当前预置

        /// <summary>
        /// 开机预置
        /// </summary>
        public uint BootPreset { get; set; }
        /// <summary>
        /// 当前预置
        /// </summary>
        public uint CurrentPreset { get; set; }

        /// <summary>
        /// Backing field for PresetIndex. Being private it is not serialized directly, but Clone
        /// still copies the value because Newtonsoft writes and reads the public PresetIndex
        /// property. As a byte it holds 0 to 255.
        /// </summary>
        byte _presetIndex;
        /// <summary>
        /// 当前preset的下标
        /// </summary>
        public byte PresetIndex { get { return _presetIndex; } set { _presetIndex = value; } }
        #endregion

        #region 面板信息
        /// <summary>
        /// 设备信息
        /// </summary>
        public ProDevInf DevInf { get; set; }
        /// <summary>
        /// 面板版本信息
        /// </summary>
        public ProPanelVersion DevPanelVersion { get; set; }
        #endregion
        #region 反馈抑制参数
        /// <summary>
        /// 反馈抑制参数
        /// </summary>
        public Dictionary<string, ProFeedBackLevel> FeedBackLevelList { get; set; }
        /// <summary>
        /// 反馈抑制参数
        /// </summary>
        public Dictionary<string, ProFeedBack> FeedBackList { get; set; }
        #endregion

        #region 48V相位、倍增
        /// <summary>
        /// 48V相位
        /// </summary>
        public Dictionary<string,ProPhantomPower> PowerList { get; set; }
        /// <summary>
        /// 倍增
        /// </summary>
        public Dictionary<string, ProPhantomPower> SensitivityLevel { get; set; }
        #endregion

        #region 优先级
        /// <summary>
        /// 麦克风优先级
        /// </summary>
        public Dictionary<string, ProPriority_Input> PriorityInputList { get; set; }
        /// <summary>
        /// 麦克风优先级
        /// </summary>
        public Dictionary<string, ProPriority_Input> Priority_Input_Sel_List { get; set; }

        /// <summary>
        /// 麦克风优先级
        /// </summary>
        public Dictionary<string, ProPriority_Input_Param[]> Priority_Input_Param_List { get; set; }
        #endregion

        #region 预设信息
        /// <summary>
        /// 预设基本信息
        /// </summary>
        public ProPresetInfo PresetInfo { get; set; }
        /// <summary>
        /// 预设基本信息
        /// </summary>
        public ProPresetInfo25Q64 PresetInfo25Q64 { get; set; }
        /// <summary>
        /// 最大预设
        /// </summary>
        public int MaxPresentCount { get; set; }
        /// <summary>
        /// 出厂预设数
        /// </summary>
        public int FixedPresetsCount { get; set; }
        /// <summary>
        /// 模块列表
        /// </summary>
        public List<string> ModuleList { get; set; }
        /// <summary>
        /// 预设信息
        /// </summary>
        public DevArchive[] Aarhive { get; set; }
        /// <summary>
        /// 预设判断标识
        /// </summary>
        public byte[] PresetFlag { get; set; }
        /// <summary>
        /// 预设名称
        /// </summary>
        public String[] ArchiveNames { get; set; }
        #endregion

        #region 按键锁定
        /// <summary>
        /// 开机预设
        /// </summary>
        public ProPresetLockParam PresetLockParam { get; set; }

        /// <summary>
        /// Array form next to the single PresetLockParam. Nothing in this class ties the two
        /// together or sets the array length.
        /// </summary>
        public ProPresetLockParam[] PresetLockParams { get; set; }
        #endregion

        #region 电平表
        /// <summary>
        /// 读取电平表
        /// </summary>
        public bool ReadVu { get; set; } = true;
        #endregion

        #region EQ预设
        /// <summary>
        /// 输入EQ预设
        /// </summary>
        public Dictionary<string, ProPeq[]> EqPreset_In { get; set; }
        /// <summary>
        /// 输入HPF预设
        /// </summary>
        public Dictionary<string, ProHlpf[]> HpfPreset_In { get; set; }
        /// <summary>
        /// 输入LPF预设
        /// </summary>
        public Dictionary<string, ProHlpf[]> LpfPreset_In { get; set; }
        /// <summary>
        /// 输入EQ预设名称
        /// </summary>
        public Dictionary<string, string[]> EqPresetNames_In { get; set; }
        /// <summary>
        /// 输出EQ预设
        /// </summary>
        public Dictionary<string, ProPeq[]> EqPreset_Out { get; set; }
        /// <summary>
        /// 输出HPF预设
        /// </summary>
        public Dictionary<string, ProHlpf[]> HpfPreset_Out { get; set; }
        /// <summary>
        /// 输出LPF预设
        /// </summary>
        public Dictionary<string, ProHlpf[]> LpfPreset_Out { get; set; }
        /// <summary>
        /// 输出EQ预设名称
        /// </summary>
        public Dictionary<string, string[]> EqPresetNames_Out { get; set; }
        /// <summary>
        /// 扬声器EQ预设
        /// </summary>
        public Dictionary<string, ProPeq[]> EqPreset_Spk { get; set; }
        /// <summary>
        /// 扬声器HPF预设
        /// </summary>
        public Dictionary<string, ProHlpf[]> HpfPreset_Spk { get; set; }
        /// <summary>
        /// 扬声器LPF预设
        /// </summary>
        public Dictionary<string, ProHlpf[]> LpfPreset_Spk { get; set; }
        /// <summary>
        /// 扬声器EQ预设名称
        /// </summary>
        public Dictionary<string, string[]> EqPresetNames_Spk { get; set; }
        #endregion

        #region 设备参数
        /// <summary>
        /// Device-wide settings and per-channel tables. The dictionaries use string channel keys
        /// except GPIOList, which is keyed by int. None of these properties has an initial value,
        /// so each stays null until assigned.
        /// </summary>
        public ProRouteMode RouteMode { get; set; }
        public ProTemperature Temperature { get; set; }
        public ProPower Power { get; set; }
        public ProActiveFlag ActiveFlag { get; set; }
        public ProInSrc InSrcMode { get; set; }
        public Dictionary<string, ProSource> Input_Source_Read_List { get; set; }
        public Dictionary<string, ProSource> Final_Output_Sel { get; set; }
        public Dictionary<string, ProInSrc> XLR_In_Sel_List { get; set; }
        public Dictionary<string, ProInSrc> XLR_Out_Sel_List { get; set; }
        public ProSpdifMd SPDIFMd { get; set; }
        public ProHiLevel HiLevelMode { get; set; }
        public ProInputMode_460 InputMode_460 { get; set; }
        public ProAuxMd AuxMode { get; set; }
        public Dictionary<string, ProOutMd> OutModeList { get; set; }
        public ProInSrcMix InSrcMix { get; set; }
        public ProInAndMix InAndMix { get; set; }
        public ProHardwareVer HardwareVer { get; set; }
        public ProDevName DevName { get; set; }
        public ProFactoryName FactoryName { get; set; }
        public ProDeviceLockStatus DeviceLockStatus { get; set; }
        public Dictionary<string, bool> ShowPhaseList { get; set; }
        public Dictionary<string, bool> VisiblePointList { get; set; }
        public ProPassword Password { get; set; }
        public Dictionary<string, ProEqMode> EqModeList { get; set; }
        public ProTemperature Temperature0 { get; set; }
        public ProSwitch In_SwitchIN1_6 { get; set; }
        public ProSwitch In_SwitchIN7_8 { get; set; }
        public ProSwitch In_SwitchAux { get; set; }
        public ProSwitch In_SwitchOptix_Coax { get; set; }
        public ProRemOut RemOut { get; set; }
        public ProSelect NoiseSource { get; set; }
        public ProBaudrate Baudrate { get; set; }
        public Dictionary<string, ProSwitch> NoiseSwitchList { get; set; }
        public Dictionary<string, ProAutoMix_In_Set> AutoMixInList { get; set; }
        public Dictionary<string, ProAutoMix_In_Set_Ex> AutoMixInExList { get; set; }
        public ProAutoMix_Out_Set AutoMixOut { get; set; }
        public Dictionary<string, ProDevBaudrate> DevBaudrate { get; set; }
        public Dictionary<string, ProEQLock> ChannelLockList { get; set; }
        public ProCameraFunctionSet CameraFunctionSet { get; set; }
        public ProCamTrackCommParamSet CamTrackCommParamSet { get; set; }
        public ProCameraStatusRead CameraStatusRead { get; set; }
        public Dictionary<string, ProWorkMode> WorkModeList { get; set; }
        public Dictionary<string, WorkModeModel> WorkModeJobList { get; set; }
        public Dictionary<string, ProCameraChannelSet> CameraChannelSet { get; set; }
        public Dictionary<string, ProCameraTrackMicSet> CameraTrackMicSet { get; set; }
        public Dictionary<int, ProGPIO> GPIOList { get; set; }
        public Dictionary<string, ProAMPImpedance> AMPImpedanceList { get; set; }
        #endregion

        /// <summary>
        /// FIR settings exist in two shapes. List&lt;FIRParam&gt; fields for input, speaker and
        /// speaker clone are read through Get_FIRParam_For_Type, and string-keyed dictionaries are
        /// read through Get_FIRParam_For_Dict_Type. These are public fields with no initializer, so
        /// they start null and Clone serializes them directly.
        /// </summary>
        public List<FIRParam> FirParam_In;
        public List<FIRParam> FirParam_Spk;
        public List<FIRParam> FirParam_Spk_Clone;
        /// <summary>The input channels' FIR settings ("In1"), a property the home screen builds from the module rows.</summary>
        public Dictionary<string, FIRParam> FirParam_In_Dict { get; set; }
        /// <summary>
        /// FirParam_Spk_Dict has no getter branch; only its _Clone is returned, for FIRHPF.
        /// </summary>
        public Dictionary<string, FIRParam> FirParam_Spk_Dict;
        public Dictionary<string, FIRParam> FirParam_Spk_Dict_Clone;
        /// <summary>
        /// Chunk counts per FIR channel, returned unchanged by Get_FIRChunkCount_For_Type. Unlike
        /// the parameter and data sets, the speaker counts have no _Clone list.
        /// </summary>
        public List<int> FirChunkCount_In;
        public List<int> FirChunkCount_Spk;
        /// <summary>
        /// FirData_In is keyed by channel name with a list of FIRDataSet per channel.
        /// Get_FIRData_For_Type has no In branch, so it is read only through this field.
        /// </summary>
        public Dictionary<string,List<FIRDataSet>> FirData_In;

        /// <summary>
        /// Private backing field of the FirData_Spk property declared further down; Clone copies
        /// its value through that property.
        /// </summary>
        private Dictionary<string, List<FIRDataSet>> _firData_Spk;
        public Dictionary<string, List<FIRDataSet>> FirData_Spk_Clone;
        /// <summary>
        /// A single FIREnd value for the device, unlike the per-channel FIR collections around it.
        /// </summary>
        public FIREnd FirEnd;
        /// <summary>
        /// 根据通道类型获取扬声器配置滤波器参数数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<FIRParam> Get_FIRParam_For_Type(Enum_Channel_Type type)
        {
            // List-shaped FIR parameters: In returns FirParam_In and FIRHPF returns
            // FirParam_Spk_Clone. Spk and other types give null, and FirParam_Spk is never
            // returned here.
            switch (type)
            {
                case Enum_Channel_Type.In: return FirParam_In;
                case Enum_Channel_Type.FIRHPF: return FirParam_Spk_Clone;
            }
            return null;
        }
        /// <summary>
        /// 根据通道类型获取扬声器配置滤波器参数数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string,FIRParam> Get_FIRParam_For_Dict_Type(Enum_Channel_Type type)
        {
            // Dictionary-shaped counterpart with the same In and FIRHPF mapping: In gives
            // FirParam_In_Dict and FIRHPF gives FirParam_Spk_Dict_Clone.
            switch (type)
            {
                case Enum_Channel_Type.In: return FirParam_In_Dict;
                case Enum_Channel_Type.FIRHPF: return FirParam_Spk_Dict_Clone;
            }
            return null;
        }
        /// <summary>
        /// 根据通道类型获取扬声器配置滤波器chunk数量数据集
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<int> Get_FIRChunkCount_For_Type(Enum_Channel_Type type)
        {
            // Chunk counts for In and FIRHPF. The FIRHPF branch returns FirChunkCount_Spk itself
            // because no clone list exists for counts.
            switch (type)
            {
                case Enum_Channel_Type.In: return FirChunkCount_In;
                case Enum_Channel_Type.FIRHPF: return FirChunkCount_Spk;
            }
            return null;
        }
        /// <summary>
        /// 扬声器配置滤波器数据集
        /// </summary>
        public Dictionary<string, List<FIRDataSet>> FirData_Spk { get => _firData_Spk; set => _firData_Spk = value; }

        /// <summary>
        /// 根据通道类型获取扬声器配置滤波器
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, List<FIRDataSet>> Get_FIRData_For_Type(Enum_Channel_Type type)
        {
            // Only FIRHPF is mapped, to FirData_Spk_Clone. Input FIR data and the plain
            // FirData_Spk are not returned by any branch.
            switch (type)
            {
                case Enum_Channel_Type.FIRHPF: return FirData_Spk_Clone;
            }
            return null;
        }


        #region AMP参数设置
        /// <summary>
        /// 硬件设备标识
        /// </summary>
        private AMPDeviceMark _aMPDeviceMark;
        /// <summary>
        /// 功放模块初始化
        /// </summary>
        AMPInitStatus _aMPInitStatus;
        /// <summary>
        /// 功放模块LDE状态
        /// </summary>
        AMPInitStatus _aMPPowerLEDStatus;
        /// <summary>
        /// 通道LED功能控制
        /// </summary>
        AMPInitStatus _lEDFunctionStatus;
        /// <summary>
        /// 功放模块测量功率电平
        /// </summary>
        ArrayFloat _aMPPower;
        /// <summary>
        /// 功放模块电平表功率限制
        /// </summary>
        ArrayFloat _aMPPowerLimit;
        /// <summary>
        /// 功放模块输出电流电平
        /// </summary>
        ArrayFloat _aMPCurrent;
        /// <summary>
        /// 功放模块电平表电流限制
        /// </summary>
        ArrayFloat _aMPCurrentLimit;
        /// <summary>
        /// 功放模块保护状态
        /// </summary>
        AMPProtect _aMPProtect;
        /// <summary>
        /// 功放模块保护状态默认
        /// </summary>
        AMPProtectStatus _aMPProtectStatus;
        /// <summary>
        /// 阻抗匹配检测预设信息
        /// </summary>
        AMPMatchStatus _aMPMatchStatus;
        /// <summary>
        /// 本机检测阻抗值
        /// </summary>
        AMPVirtual_VI _aMPVirtual_VI;
        /// <summary>
        /// 本机温度
        /// </summary>
        ArrayFloat _aMPTemperature;
        /// <summary>
        /// 温度上限
        /// </summary>
        AMPTempLimit _aMPTempLimit;
        /// <summary>
        /// 输出电压电平
        /// </summary>
        ArrayFloat _aMPVoltage;
        /// <summary>
        /// 输出电压限制
        /// </summary>
        ArrayFloat _aMPVoltageLimit;
        /// <summary>
        /// 功放工作状态
        /// </summary>
        AMPWorkStatus _aMPWorkStatus;
        /// <summary>
        /// 功放输出阻抗
        /// </summary>
        ArrayFloat _aMPImpedance;
        /// <summary>
        /// 阻抗阈值
        /// </summary>
        LimitThrdParam _aMPConfingParam;
        /// <summary>
        /// AMP检测阻抗值
        /// </summary>
        ArrayFloat _aMPDetectionImpedance;
        /// <summary>
        /// 阻抗联合检测
        /// </summary>
        JointTestParam _jointTestParam;
        /// <summary>
        /// 输入音频混响
        /// </summary>
        ProEcho_Set _devEcho;
        /// <summary>
        /// 音频输入佩响度
        /// </summary>
        ProReverb_Set _devReverb;
        /// <summary>
        /// 噪声通道Bypass控制
        /// </summary>
        ProBypass _devANC_Bypass;
        /// <summary>
        /// 混响通道Bypass控制
        /// </summary>
        ProBypass _devReverb_Bypass;
        /// <summary>
        /// 回声消除通道Bypass控制
        /// </summary>
        ProBypass _devEcho_Bypass;
        /// <summary>
        /// 电压、电流、功率上限设置
        /// </summary>
        List<AMP_V_I_P_Upper> _aMP_V_I_P_Upper;
        /// <summary>
        /// 最大功率增益
        /// </summary> 
        AMPTempLimit _dev_Gain;
        /// <summary>
        /// 温度保护状态
        /// </summary>
        AMPProtect _temperatureStatus;
        /// <summary>
        /// 休眠延时设置
        /// </summary>
        AMPProtect _power_Delay;
        /// <summary>
        /// 灵敏度开关
        /// </summary>
        AMP_Sensitivity_OnOff _sensitivity_OnOff;

        /// <summary>
        /// 硬件设备标识
        /// </summary>
        public AMPDeviceMark AMPDeviceMark { get => _aMPDeviceMark; set => _aMPDeviceMark = value; }
        /// <summary>
        /// 功放模块初始化
        /// </summary>
        public AMPInitStatus AMPInitStatus { get => _aMPInitStatus; set => _aMPInitStatus = value; }
        /// <summary>
        /// 功放模块LDE状态
        /// </summary>
        public AMPInitStatus AMPPowerLEDStatus { get => _aMPPowerLEDStatus; set => _aMPPowerLEDStatus = value; }
        /// <summary>
        /// 通道LED功能控制
        /// </summary>
        public AMPInitStatus LEDFunctionStatus { get => _lEDFunctionStatus; set => _lEDFunctionStatus = value; }
        /// <summary>
        /// 功放模块测量功率电平
        /// </summary>
        public ArrayFloat AMPPower { get => _aMPPower; set => _aMPPower = value; }
        /// <summary>
        /// 功放模块电平表功率限制
        /// </summary>
        public ArrayFloat AMPPowerLimit { get => _aMPPowerLimit; set => _aMPPowerLimit = value; }
        /// <summary>
        /// 功放模块输出电流电平
        /// </summary>
        public ArrayFloat AMPCurrent { get => _aMPCurrent; set => _aMPCurrent = value; }
        /// <summary>
        /// 功放模块电平表电流限制
        /// </summary>
        public ArrayFloat AMPCurrentLimit { get => _aMPCurrentLimit; set => _aMPCurrentLimit = value; }
        /// <summary>
        /// 功放模块保护状态
        /// </summary>
        public AMPProtect AMPProtect { get => _aMPProtect; set => _aMPProtect = value; }
        /// <summary>
        /// 功放模块保护状态默认
        /// </summary>
        public AMPProtectStatus AMPProtectStatus { get => _aMPProtectStatus; set => _aMPProtectStatus = value; }
        /// <summary>
        /// 阻抗匹配检测预设信息
        /// </summary>
        public AMPMatchStatus AMPMatchStatus { get => _aMPMatchStatus; set => _aMPMatchStatus = value; }
        /// <summary>
        /// 本机检测阻抗值
        /// </summary>
        public AMPVirtual_VI AMPVirtual_VI { get => _aMPVirtual_VI; set => _aMPVirtual_VI = value; }
        /// <summary>
        /// 本机温度
        /// </summary>
        public ArrayFloat AMPTemperature { get => _aMPTemperature; set => _aMPTemperature = value; }
        /// <summary>
        /// 温度上限
        /// </summary>
        public AMPTempLimit AMPTempLimit { get => _aMPTempLimit; set => _aMPTempLimit = value; }
        /// <summary>
        /// 输出电压电平
        /// </summary>
        public ArrayFloat AMPVoltage { get => _aMPVoltage; set => _aMPVoltage = value; }
        /// <summary>
        /// 输出电压限制
        /// </summary>
        public ArrayFloat AMPVoltageLimit { get => _aMPVoltageLimit; set => _aMPVoltageLimit = value; }
        /// <summary>
        /// 功放工作状态
        /// </summary>
        public AMPWorkStatus AMPWorkStatus { get => _aMPWorkStatus; set => _aMPWorkStatus = value; }
        /// <summary>
        /// 功放输出阻抗
        /// </summary>
        public ArrayFloat AMPImpedance { get => _aMPImpedance; set => _aMPImpedance = value; }
        /// <summary>
        /// 根据功放通道获取功放输出阻抗
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ArrayFloatModel> Get_AMPImpedance_For_Type(Enum_Channel_Type type)
        {
            // Speaker impedances come from the ItemsDict of AMPImpedance, so AMPImpedance must be
            // assigned before a Spk call or the member access throws NullReferenceException. Any
            // other type returns null without touching it.
            switch (type)
            {
                case Enum_Channel_Type.Spk: return AMPImpedance.ItemsDict;
            }
            return null;
        }
        /// <summary>
        /// 阻抗阈值
        /// </summary>
        public LimitThrdParam AMPConfingParam { get => _aMPConfingParam; set => _aMPConfingParam = value; }
        /// <summary>
        /// AMP检测阻抗值
        /// </summary>
        public ArrayFloat AMPDetectionImpedance { get => _aMPDetectionImpedance; set => _aMPDetectionImpedance = value; }
        /// <summary>
        /// 阻抗联合检测
        /// </summary>
        public JointTestParam JointTestParam { get => _jointTestParam; set => _jointTestParam = value; }
        /// <summary>
        /// 输入音频混响
        /// </summary>
        public ProEcho_Set DevEcho { get => _devEcho; set => _devEcho = value; }
        /// <summary>
        /// 音频输入佩响度
        /// </summary>
        public ProReverb_Set DevReverb { get => _devReverb; set => _devReverb = value; }
        /// <summary>
        /// 噪声通道Bypass控制
        /// </summary>
        public ProBypass DevANC_Bypass { get => _devANC_Bypass; set => _devANC_Bypass = value; }
        /// <summary>
        /// 混响通道Bypass控制
        /// </summary>
        public ProBypass DevReverb_Bypass { get => _devReverb_Bypass; set => _devReverb_Bypass = value; }
        /// <summary>
        /// 回声消除通道Bypass控制
        /// </summary>
        public ProBypass DevEcho_Bypass { get => _devEcho_Bypass; set => _devEcho_Bypass = value; }
        /// <summary>
        /// 电压、电流、功率上限设置
        /// </summary>
        public List<AMP_V_I_P_Upper> AMP_V_I_P_Upper { get => _aMP_V_I_P_Upper; set => _aMP_V_I_P_Upper = value; }
        /// <summary>
        /// 最大功率增益
        /// </summary>
        public AMPTempLimit Dev_Gain { get => _dev_Gain; set => _dev_Gain = value; }
        /// <summary>
        /// 温度保护状态
        /// </summary>
        public AMPProtect TemperatureStatus { get => _temperatureStatus; set => _temperatureStatus = value; }
        /// <summary>
        /// 休眠延时设置
        /// </summary>
        public AMPProtect Power_Delay { get => _power_Delay; set => _power_Delay = value; }
        /// <summary>
        /// 灵敏度开关
        /// </summary>
        public AMP_Sensitivity_OnOff Sensitivity_OnOff { get => _sensitivity_OnOff; set => _sensitivity_OnOff = value; }
        #endregion

        #region 电平限制通道

        /// <summary>
        /// Lists of module keys that GetChannelsExcludedVir removes from the name dictionaries.
        /// They are public fields with no initializer, so they start null.
        /// </summary>
        public List<string> InModules;
        public List<string> OutModules;

        /// <summary>
        /// Returns a new dictionary of the input or output names whose keys are absent from
        /// InModules or OutModules. For example, InputNames {In1, In2, In3} with InModules {In3}
        /// gives {In1, In2}. The Any scan makes the cost the number of names times the number of
        /// modules. Other types return null.
        /// </summary>
        public Dictionary<string, string> GetChannelsExcludedVir(Enum_Channel_Type ChannelType)
        {
            switch (ChannelType)
            {
                // InputNames and InModules must both be non-null here, or the LINQ calls throw.
                case Enum_Channel_Type.In: return this.InputNames.Where(x => !this.InModules.Any(y => y== x.Key)).ToDictionary(x =>x.Key,x => x.Value);
                // Out uses OutputNames and OutModules by the same rule, so an Out call needs only
                // that pair set.
                case Enum_Channel_Type.Out: return this.OutputNames.Where(x => !this.OutModules.Any(y => y == x.Key))
                                                                    .ToDictionary(x => x.Key, x => x.Value);
            }
            return null;
        }
        #endregion

        /// <summary>
        /// These properties read and write the private fields declared right after them. Member
        /// order within a class does not matter in C#, and Clone copies the values through these
        /// public properties.
        /// </summary>
        public DivSleepStatus DivSleepStatus { get => _divSleepStatus; set => _divSleepStatus = value; }
        public Uint16Val Mains_Vol { get => _mains_Vol; set => _mains_Vol = value; }
        public Uint16Val Mains_Cur { get => _mains_Cur; set => _mains_Cur = value; }
        public Uint8Val Stby_act_type { get => _stby_act_type; set => _stby_act_type = value; }
        public ArrayByte AMP_STA { get => _aMP_STA; set => _aMP_STA = value; }
        public Dictionary<int, ChannelLinkParameterReaderAndWrite> In_CLPR { get => _in_CLPR; set => _in_CLPR = value; }
        public Dictionary<int, ChannelLinkParameterReaderAndWrite> Out_CLPR { get => _out_CLPR; set => _out_CLPR = value; }
        public Dictionary<int, ChannelLinkParameterReaderAndWrite> Spk_CLPR { get => _spk_CLPR; set => _spk_CLPR = value; }
        public byte In_CLPR_MainChannel { get => _in_CLPR_MainChannel; set => _in_CLPR_MainChannel = value; }
        public byte Out_CLPR_MainChannel { get => _out_CLPR_MainChannel; set => _out_CLPR_MainChannel = value; }
        DivSleepStatus _divSleepStatus;
        Uint16Val _mains_Vol;
        Uint16Val _mains_Cur;
        Uint8Val _stby_act_type;
        ArrayByte _aMP_STA;
        /// <summary>
        /// The three channel-link dictionaries start as empty dictionaries, not null, so
        /// Get_ChannelLink_For_Type returns a usable empty map before any data is assigned. A
        /// setter can still replace them with null.
        /// </summary>
        Dictionary<int, ChannelLinkParameterReaderAndWrite> _in_CLPR = new Dictionary<int, ChannelLinkParameterReaderAndWrite>();
        Dictionary<int, ChannelLinkParameterReaderAndWrite> _out_CLPR = new Dictionary<int, ChannelLinkParameterReaderAndWrite>();
        Dictionary<int, ChannelLinkParameterReaderAndWrite> _spk_CLPR = new Dictionary<int, ChannelLinkParameterReaderAndWrite>();
        /// <summary>
        /// Main channel numbers for input and output linking, stored as bytes in the range 0 to
        /// 255. Spk_CLPR has no matching main-channel field.
        /// </summary>
        byte _in_CLPR_MainChannel;byte _out_CLPR_MainChannel;

        #region 根据通道类型获取通道联动通道数据
        /// <summary>
        /// 根据通道类型获取通道联动通道数据
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<int, ChannelLinkParameterReaderAndWrite> Get_ChannelLink_For_Type(Enum_Channel_Type type)
        {
            // The link tables are keyed by int channel index rather than by the string names used
            // elsewhere. In, Out and Spk map to their tables, and any other type returns null.
            switch (type)
            {
                case Enum_Channel_Type.In: return In_CLPR;
                case Enum_Channel_Type.Out: return Out_CLPR;
                case Enum_Channel_Type.Spk: return Spk_CLPR;
            }
            return null;
        }
        #endregion

        #region 音箱算法类
        /// <summary>
        /// 音箱算法列表
        /// </summary>
        public Dictionary<string, ProSPEAKER_PRESET_NAME> SPEAKER_PRESET_NAME_List { get; set; }
        /// <summary>
        /// 根据通道类型获取音箱算法列表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<string, ProSPEAKER_PRESET_NAME> Get_Speaker_Preset_Name_For_Type(Enum_Channel_Type type)
        {
            // Only FIRHPF returns speaker preset names, and it returns SPEAKER_PRESET_NAME_List
            // rather than the _Clone variant. The delay, filter, compressor, PEQ and FIR data
            // getters return their clones for the same type.
            switch (type)
            {
                case Enum_Channel_Type.FIRHPF: return SPEAKER_PRESET_NAME_List;
            }
            return null;
        }
        /// <summary>
        /// 音箱算法列表
        /// </summary>
        public Dictionary<string, ProSPEAKER_PRESET_NAME> SPEAKER_PRESET_NAME_List_Clone { get; set; }
        /// <summary>
        /// 预设锁定标志
        /// </summary>
        public Dictionary<string, ProSpeaker_Preset_Lock_Flag> Speaker_Preset_Lock_Flag_List { get; set; }
        /// <summary>
        /// 预设锁定标志
        /// </summary>
        public Dictionary<string, ProSpeaker_Preset_Lock_Flag> Speaker_Preset_Lock_Flag_List_Clone { get; set; }
        /// <summary>
        /// 音箱算法面板
        /// </summary>
        public SpeakPresetInfo SpeakPresetInfo { get; set; }
        /// <summary>
        /// 音箱算法预设项名称
        /// </summary>
        public Dictionary<int, List<SpeakPreset>> SpeakPreset { get; set; }
        /// <summary>
        /// 音箱算法预设文件标记
        /// </summary>
        public Dictionary<int, SpeakPresetFile> speakPresetFiles { get; set; }
        /// <summary>
        /// 音箱算法预设文件通道
        /// </summary>
        public Dictionary<int, List<SpeakPresetChannel>> speakPresetChannels { get; set; }
        /// <summary>
        /// 音箱算法预设删除
        /// </summary>
        public SpeakPresetDelete SpeakPresetDelete { get; set; }

        public int[] SpeakerPresetValid { get; set; }
        #endregion

        #region 克隆
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        private object Clone(object obj)
        {
            // TypeNameHandling.Auto writes a $type entry wherever a value's runtime type differs
            // from its declared type. Objects stored in the Dictionary<string, object>
            // ChannelOffsets are one such case, so the copy gets those types back instead of bare
            // JSON objects. The same settings must go to both calls for this to work.
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
            // Public properties and fields are written, and private fields reach the copy only
            // through the public properties that wrap them. With the default reference handling,
            // two members that point to one object are written twice and come back as two separate
            // objects.
            string json = JsonConvert.SerializeObject(obj, settings);
            // Deserializes into obj.GetType(), so a subclass instance comes back as the same
            // subclass. The result is a new object graph that shares no dictionaries or model
            // objects with the source.
            return JsonConvert.DeserializeObject(json, obj.GetType(), settings);
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // ICloneable entry point. It returns object, so callers cast the result back to
            // DevMess.
            return this.Clone(this);
        }
        #endregion

        #region FirHpf_Lpf
        /// <summary>
        /// FIR high-pass and low-pass settings, each held as one ProFirHlpf for the device rather
        /// than per channel.
        /// </summary>
        public ProFirHlpf FirHpf { get; set; }
        public ProFirHlpf FirLpf { get; set; }
        #endregion

        #region FirPeq
        /// <summary>
        /// FirPeqs and FirPeqs_Phase are arrays of ProFirPeq with FirPeqCount alongside. Their
        /// lengths are set wherever they are assigned, not in this class.
        /// </summary>
        public ProFirPeq[] FirPeqs { get; set; }
        public ProFirPeq[] FirPeqs_Phase { get; set; }
        public int FirPeqCount { get; set; }
        #endregion

        #region 中控MIXER
        /// <summary>
        /// 中控MIXER
        /// </summary>
        public List<ChanAMPInfo> ChanAMPInfos { get; set; }
        #endregion
        #region 通道功放链接增益
        /// <summary>
        /// 通道功放链接增益
        /// </summary>
        public Dictionary<string, ProChanAMPInfo> ChannelAMPParamList { get; set; }
        /// <summary>
        /// 默认增益
        /// </summary>
        public float ChanAMPGainDef { get; set; }
        #endregion

        #region 通道对应功放通道通道
        /// <summary>
        /// 通道对应功放通道
        /// </summary>
        public Dictionary<string, ProChannelAMPSel> Speaker_ChannelAMPList { get; set; }
        /// <summary>
        /// 根据通道类型获取通道对应功放通道通道
        /// </summary>
        /// <param name="channelType"></param>
        /// <returns></returns>
        public Dictionary<string, ProChannelAMPSel> Get_Speaker_ChannelAMPLis_For_Type(Enum_Channel_Type channelType)
        {
            // Only Spk returns Speaker_ChannelAMPList; every other type, FIRHPF included, gives
            // null.
            switch (channelType)
            {
                case Enum_Channel_Type.Spk:
                    return Speaker_ChannelAMPList;
            }
            return null;
        }
        #endregion
        #region 事件
        /// <summary>
        /// 事件
        /// </summary>
        public DevMessEventModel Events { get; set; }
        #endregion
        #region 功能列表
        /// <summary>
        /// 型号对应功能列表
        /// </summary>
        public List<Enum_DevFunc> FunctionList { get; set; }
        #endregion


        #region 会议功能
        /// <summary>
        /// 会议功能
        /// </summary>
        public ProAutoStandby AutoStandby { get; set; }
        /// <summary>
        /// 系统设置
        /// </summary>
        public ProSystemConfig SystemCongfig { get; set; }
        /// <summary>
        /// 系统设置
        /// </summary>
        public ProSystemConfigVersion SystemConfigVersion { get; set; }
       /// <summary>
       /// 讨论模式
       /// </summary>
        public MeetingSetting MeetingSetting { get; set; }
        /// <summary>
        /// 组号
        /// </summary>
        public GroupCode GroupCode { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public MeetingStatus MeetingStatus { get; set; }
        /// <summary>
        /// 配对模式
        /// </summary>
        public Dictionary<int,PairMode> PairMode { get; set; }

        /// <summary>
        /// 无线主机信息
        /// </summary>
        public WirelessHostInfo HostInfo { get; set; }
        /// <summary>
        /// 无线主机信息
        /// </summary>
        public WebInfo WebInfo { get; set; }
        /// <summary>
        /// AES module info keyed by int, like the other meeting tables below, rather than by
        /// channel-name strings.
        /// </summary>
        public Dictionary<int, AESModuleInfo> AESInfoList { get; set; }
        /// <summary>
        /// 设备类型
        /// </summary>
        public Dictionary<int, DevType> DevtypeList { get; set; }
        /// <summary>
        ///MIC名称
        /// </summary>
        public Dictionary<int, DevName> DevtNameList { get; set; }
        /// <summary>
        /// Per-device meeting tables keyed by int. They have no initializer and start null until
        /// assigned.
        /// </summary>
        public Dictionary<int, DevStatus> DevStatusList { get; set; }
        public Dictionary<int, DevID> DevIDList { get; set; }
        /// <summary>
        /// 无线话筒
        /// </summary>
        public WirelessHostName wirelessHostName { get; set; }
        public Dictionary<int, MicRole> MicRoleList { get; set; }
        public Dictionary<int, MicVersion> MicVersionList { get; set; }
        public Dictionary<int, DevVol> DevVolList { get; set; }
        public Dictionary<int, DevOperate.数据结构模型.Meeting.MeetingEQ> MeetingEQList { get; set; }
        public WirelessMicElectricity WirelessMicElectricity { get; set; }
        public WirelessHostPoint WirelessHostPoint { get; set; }
       
        #endregion
        #region 摄像机云台
        /// <summary>
        /// CameraTrackMicParam is named through the DevOperate namespace here. CamTrackCommParamV2
        /// below is a public field rather than a property, and Clone still copies it.
        /// </summary>
        public Dictionary<int, DevOperate.CameraTrackMicParam> CameraTrackMicParamList { get; set; }
        public CamTrackCommParamSetV2 CamTrackCommParamV2;
        #endregion
        public VolumeActionLogModel VolumeActionLogModel { get; set; }
        #region 电平动作参数
        /// <summary>
        /// 电平动作参数
        /// </summary>
        public Dictionary<string, object> ChannelOffsets { get; set; }
        /// <summary>
        /// 根据通道类型和电平类型获取电平偏移
        /// </summary>
        /// <param name="channelType"></param>
        /// <param name="offsetType"></param>
        /// <returns></returns>
        public int GetChannelOffset(Enum_Channel_Type channelType, Enum_ChannelOffsetType offsetType)
        {
            // Returns a whole-decibel offset for one channel type and offset kind, or 0 whenever
            // data is missing. That covers no ChannelOffsets, no entry, no reference object, a
            // zero on either side of the ratio, or an offset kind with no case.
            if (ChannelOffsets == null)
                return 0;

            // The key joins the two enum names, so In and SampRate give In_SampRate. Renaming an
            // enum member changes the key, and entries stored under the old name are then no
            // longer found.
            var key = $"{channelType}_{offsetType}";
            if (!ChannelOffsets.ContainsKey(key))
            {
                return 0;
            }

            // Stored values are typed object, so dynamic defers member access to run time. A
            // stored object lacking the property that the chosen branch reads (SampleRate,
            // InputRange and so on) throws RuntimeBinderException instead of returning 0.
            dynamic offsetData = ChannelOffsets[key];
            ChannelActionLogModel tempOffset;
            // The reference object is chosen by offset kind. The two sample-rate kinds pass the
            // stored rate on to Formula as an extra argument, and the other kinds pass only
            // BaseMode, channel type and kind.
            if (offsetType == Enum_ChannelOffsetType.SampRate)
            {
                tempOffset = Formula.GetSampleRateObj(BaseMode, channelType, offsetData.SampleRate);
            }
            else if(offsetType == Enum_ChannelOffsetType.OutSampRate)
            {
                tempOffset = Formula.GetOutSampleRateObj(BaseMode, channelType, offsetData.OutSampleRate);
            }
            else
            {
                tempOffset = Formula.GetChannelActionLogObj(BaseMode, channelType, offsetType);
            }
            // A null reference object from Formula ends the calculation with 0 before any member
            // of it is read.
            if (tempOffset == null)
            {
                return 0;
            }

            switch (offsetType)
            {
                // Each case computes 20 * log10 of a ratio, truncated toward zero by the int cast.
                // For InputRange the reference value is the numerator: InputRangeData 10 against a
                // stored InputRange 1 gives 20 * log10(10) = 20.
                case Enum_ChannelOffsetType.InputRange:
                    return tempOffset.InputRangeData == 0 || offsetData.InputRange == 0
                        ? 0 : (int)(20 * (float)Math.Log10(tempOffset.InputRangeData / offsetData.InputRange));

                case Enum_ChannelOffsetType.SoundRange:
                    // Only the reference maximum is checked for zero here, and the stored
                    // SoundRange is the numerator. For example, SoundRange 2 against
                    // SoundRangeDataMax 1 gives 20 * log10(2) = 6.02, which the cast truncates to
                    // 6.
                    if (tempOffset.SoundRangeDataMax == 0)
                    {
                        return 0;
                    }
                    return (int)(20 * (float)Math.Log10(offsetData.SoundRange / tempOffset.SoundRangeDataMax));

                case Enum_ChannelOffsetType.SampRate:
                    // The stored rate is the numerator and is cast to float so the ratio stays
                    // fractional. A rate of 96000 against a reference of 48000 gives 20 * log10(2)
                    // = 6.02, returned as 6. A rate of 48000 against 96000 gives -6.02, returned
                    // as -6 because the cast truncates toward zero.
                    return tempOffset.SampleRateData == 0 || offsetData.SampleRate == 0
                        ? 0 : (int)(20 * (float)Math.Log10((float)offsetData.SampleRate / tempOffset.SampleRateData));

                case Enum_ChannelOffsetType.OutSampRate:
                    // Same formula for the output sample rate, reading OutSampleRate from the
                    // stored object and OutSampleRateData from the reference; either being 0
                    // returns 0.
                    return tempOffset.OutSampleRateData == 0 || offsetData.OutSampleRate == 0
                        ? 0 : (int)(20 * (float)Math.Log10((float)offsetData.OutSampleRate / tempOffset.OutSampleRateData));

                case Enum_ChannelOffsetType.Voltage:
                    // Voltage ratio, stored value over reference: Voltage 2 against VoltageData 1
                    // gives 20 * log10(2) = 6.02, returned as 6.
                    return tempOffset.VoltageData == 0 || offsetData.Voltage == 0
                        ? 0 : (int)(20 * (float)Math.Log10(offsetData.Voltage / tempOffset.VoltageData));
                // Every declared Enum_ChannelOffsetType member has its own case, so this branch
                // handles only values cast from integers outside the declared set.
                default:
                    return 0;
            }
        }
        #endregion
        #region 用户及面板
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserInfo UserInfos { get; set; }
        /// <summary>
        /// 登录信息
        /// </summary>
        public UserLogin Logins { get; set; }
        /// <summary>
        /// 面板锁定状态
        /// </summary>
        public PanelLockModel PanelLockStatus { get; set; }
        public DanteSignalModel DanteCount { get; set; }
        public ProGroup GroupInfo { get; set; }
        #endregion
        #region 数字信号
        /// <summary>
        /// 默认信号是否为有效信号的判断标准
        /// </summary>
        public float AmpGainOffset { get; set; }
        #endregion
        public ProCustomer Customer { get; set; }
    }
    #region 枚举
    #region 设备信号流通道类型枚举
    /// <summary>
    /// 设备信号流通道类型枚举
    /// </summary>
    public enum Enum_Channel_Type
    {
        /// <summary>
        /// 来源
        /// </summary>
        Src,
        /// <summary>
        /// 输入
        /// </summary>
        In,
        /// <summary>
        /// 输出
        /// </summary>
        Out,
        /// <summary>
        /// 扬声器
        /// </summary>
        Spk,
        /// <summary>
        /// 终端
        /// </summary>
        Final,
        /// <summary>
        /// FIRHPF
        /// </summary>
        FIRHPF,
        /// <summary>
        /// 虚拟输入
        /// </summary>
        In_Virtual,
        /// <summary>
        /// 虚拟输出
        /// </summary>
        Out_Virtual,
        /// <summary>
        /// 标准音频通道
        /// </summary>
        AUD_STD,
        // The channel groups of the channel name dialog.
        Mic_Channel,
        /// <summary>
        /// AI through USB2_1 continue the channel-group list begun at Mic_Channel. Like all members
        /// they take implicit values in declaration order, so inserting a member earlier renumbers
        /// every one after it and shifts any stored numeric value.
        /// </summary>
        AI,
        Microphone,
        Player,
        Line_In,
        Auto_Mixing,
        VOIP_CUE,
        USB1_1,
        USB2_1,
        // The source device kinds of the channel copy dialog.
        NETWORK_IV,
        /// <summary>
        /// Member names are also used as text. GetChannelOffset and Get_DEQ_For_Type build keys
        /// with ToString, so renaming a member changes which stored entries match.
        /// </summary>
        LD,
        DI

    }
    #endregion


    /// <summary>
    /// 电平动作参数
    /// </summary>
    public enum Enum_ChannelOffsetType
    {
        /// <summary>
        /// 输入电平
        /// </summary>
        InputRange,
        /// <summary>
        /// 信号电平
        /// </summary>
        SoundRange,
        /// <summary>
        /// 采样率
        /// </summary>
        SampRate,
        /// <summary>
        /// 输出采样率
        /// </summary>
        OutSampRate,
        /// <summary>
        /// 电压
        /// </summary>
        Voltage
    }
    #endregion
}
