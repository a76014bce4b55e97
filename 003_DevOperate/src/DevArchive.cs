/*
 * Holds one device's full settings snapshot as a plain property bag. Most settings are per-channel
 * arrays of parameter objects, grouped by processing block: names, delays, gains, filters,
 * dynamics, EQ, mixing, routing, AEC/ANC, FIR, camera and amplifier. Many blocks keep one array
 * per signal stage (source, input, output, speaker, final), and next to each group sits a Get
 * and/or Set method whose signature takes an Enum_Channel_Type for the stage and an array of the
 * same element type. Every property is an auto-property with a public setter, so reference-typed
 * members stay null and numeric ones stay zero until a caller assigns them. The class does no
 * validation and keeps no link between an array and any count stored beside it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DevOperate
{
    //设备存档
    public class DevArchive
    {
        #region 设备版本
        /// <summary>
        /// Free-form version string; the class neither parses nor checks it, so whatever format a
        /// caller writes is kept as is.
        /// </summary>
        public string Version { get; set; }
        #endregion
        #region 设备通道名数据
        #region 源通道名
        /// <summary>
        /// Channel names come as five stage arrays (Src, In, Out, Spk, Final) of one element type,
        /// which lets a single Get/Set signature keyed by Enum_Channel_Type cover them all; nothing
        /// here makes the five arrays the same length.
        /// </summary>
        public ProChanel_Name_Set[] SrcChannelNameList { get; set; }
        #endregion
        #region 输入名
        public ProChanel_Name_Set[] InChannelNameList { get; set; }
        #endregion
        #region 输出名
        public ProChanel_Name_Set[] OutChannelNameList { get; set; }
        #endregion
        #region 扬声器通道名
        public ProChanel_Name_Set[] SpkChannelNameList { get; set; }
        #endregion
        #region 后级输入名
        public ProChanel_Name_Set[] FinalChannelNameList { get; set; }
        #endregion
        #region GetNameList
        /// <summary>
        /// Takes the stage as Enum_Channel_Type and works in ProChanel_Name_Set[], the element type
        /// of the five name properties; NoInlining keeps the JIT from inlining this method into its
        /// callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProChanel_Name_Set[] GetChannelNames(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetNameList
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetChannelNames(Enum_Channel_Type channelType, ProChanel_Name_Set[] data)
        {
        }
        #endregion
        #endregion
        #region 时间延时数据
        #region 延时参数
        #region 源延时
        /// <summary>
        /// Delays cover four stages only (Src, In, Out, Spk); unlike names and gains there is no
        /// Final delay array.
        /// </summary>
        public ProDelay[] SrcDelayList { get; set; }
        #endregion
        #region 输入通道延时
        public ProDelay[] InDelayList { get; set; }
        #endregion
        #region 输出延时
        public ProDelay[] OutDelayList { get; set; }
        #endregion
        #region 扬声器通道延时
        public ProDelay[] SpkDelayList { get; set; }
        #endregion
        #endregion
        #region GetDelayList
        /// <summary>
        /// Stage-keyed accessor over ProDelay[], matching the four delay properties above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProDelay[] GetDelays(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetDelayList
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDelays(Enum_Channel_Type channelType, ProDelay[] data)
        {
        }
        #endregion
        #endregion
        #region 增益数据
        #region 增益总参数
        #region 源增益
        /// <summary>
        /// Gain arrays span the same five stages as the name lists, and the Gain_Limit_*_List
        /// properties below follow them stage for stage.
        /// </summary>
        public ProGain[] SrcGainList { get; set; }
        #endregion
        #region 输入增益
        public ProGain[] InGainList { get; set; }
        #endregion
        #region 输出增益
        public ProGain[] OutGainList { get; set; }
        #endregion
        #region 扬声器输出增益
        public ProGain[] SpkGainList { get; set; }
        #endregion
        #region 后级输入增益
        public ProGain[] FinalGainList { get; set; }
        #endregion
        #endregion
        #region GetGains
        /// <summary>
        /// Stage-keyed accessor pair over ProGain[], the element type of the five gain arrays.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProGain[] GetGains(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetGains
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGains(Enum_Channel_Type channelType, ProGain[] data)
        {
        }
        #endregion
        #region 增益极限参数
        #region 源增益极限
        /// <summary>
        /// Limits use their own ProGainLimit type; nothing in the class checks that a stage's limit
        /// array has as many entries as that stage's gain array.
        /// </summary>
        public ProGainLimit[] Gain_Limit_Src_List { get; set; }
        #endregion
        #region 输入增益极限
        public ProGainLimit[] Gain_Limit_In_List { get; set; }
        #endregion
        #region 输出增益极限
        public ProGainLimit[] Gain_Limit_Out_List { get; set; }
        #endregion
        #region 扬声器输出增益极限
        public ProGainLimit[] Gain_Limit_Spk_List { get; set; }
        #endregion
        #region 后级输入增益极限
        public ProGainLimit[] Gain_Limit_Final_List { get; set; }
        #endregion
        #endregion
        #region GetGainFinals
        /// <summary>
        /// Limits have only this stage-keyed getter and no Set method; writes go through the five
        /// Gain_Limit_*_List setters directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProGainLimit[] Get_Limit_Finals(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region 增益信号值范围
        #region 源信号范围
        /// <summary>
        /// Signal ranges exist for the source and final stages only, and are held as ProFloatVal
        /// rather than a gain or limit type.
        /// </summary>
        public ProFloatVal[] Signal_Range_Src_List { get; set; }
        #endregion
        #region 后级信号范围
        public ProFloatVal[] Signal_Range_Final_List { get; set; }
        #endregion
        #endregion
        #region GetRangeFinals
        /// <summary>
        /// Like the limit getter, this has no matching Set method, so the two range arrays are
        /// written through their property setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProFloatVal[] Get_Range_Finals(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #endregion
        #region 高通滤波数据
        #region 高通滤波参数
        #region 输入高通
        /// <summary>
        /// High-pass and low-pass lists share the ProHlpf element type, so which filter an entry is
        /// comes only from the list that holds it; moving an entry from InHpfList to InLpfList
        /// changes its meaning with no type error.
        /// </summary>
        public ProHlpf[] InHpfList { get; set; }
        #endregion
        #region 输出高通
        public ProHlpf[] OutHpfList { get; set; }
        #endregion
        #region 扬声器输出高通
        public ProHlpf[] SpkHpfList { get; set; }
        #endregion
        #endregion
        #region GetHpfs
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProHlpf[] Get_Hpfs(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetHpfs
        /// <summary>
        /// SetHpfs and SetLpfs have identical parameter types, so a call to the wrong one still
        /// compiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHpfs(Enum_Channel_Type channelType, ProHlpf[] data)
        {
        }
        #endregion
        #endregion
        #region 低通滤波数据
        #region 低通滤波参数
        #region 输入低通
        /// <summary>
        /// Low-pass arrays cover the same three stages (In, Out, Spk) as the high-pass arrays
        /// above; neither filter has Src or Final lists.
        /// </summary>
        public ProHlpf[] InLpfList { get; set; }
        #endregion
        #region 输出低通
        public ProHlpf[] OutLpfList { get; set; }
        #endregion
        #region 扬声器输出低通
        public ProHlpf[] SpkLpfList { get; set; }
        #endregion
        #endregion
        #region GetLpfs
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProHlpf[] Get_Lpfs(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetLpfs
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLpfs(Enum_Channel_Type channelType, ProHlpf[] data)
        {
        }
        #endregion
        #endregion
        #region 混音通道数据
        /// <summary>
        /// Mixer names are string arrays kept apart from the ProMixer arrays below; the class does
        /// not tie a name to a mixer entry, so any pairing by index is up to the code that fills
        /// them.
        /// </summary>
        public string[] MixerNameList { get; set; }

        public string[] MixerNameInList { get; set; }

        public string[] MixerNameOutList { get; set; }

        public ProMixer[] MixerList { get; set; }

        public ProMixer[] MixerInList { get; set; }

        public ProMixer[] MixerOutList { get; set; }

        /// <summary>
        /// AEC, ANC and auto-mix each get their own ProMixer array, separate from the general,
        /// input and output mixer arrays.
        /// </summary>
        public ProMixer[] AEC_MixerList { get; set; }

        public ProMixer[] ANC_MixerList { get; set; }

        public ProMixer[] AutoMix_MixerList { get; set; }
        #endregion
        #region 混音Mask
        /// <summary>
        /// Mask entries are held in their own ProMixerMask array, not inside the ProMixer entries.
        /// </summary>
        public ProMixerMask[] MixerMaskList { get; set; }
        #endregion
        #region 设备波特率数据
        /// <summary>
        /// Baud-rate display names sit in a string array beside the ProDevBaudrate array; as with
        /// the mixers, nothing here links the two by index.
        /// </summary>
        public string[] DevBaudrateNameList { get; set; }

        public ProDevBaudrate[] DevBaudrateList { get; set; }
        #endregion
        #region 噪声门数据
        #region 噪声门值
        /// <summary>
        /// Noise gate values share ProRmsDrc with the compressors and the extender; the gate's
        /// on/off state is kept in NgBypassList, not in the value entries.
        /// </summary>
        public ProRmsDrc[] NoiseGateList { get; set; }
        #endregion
        #region 噪声门Bypass
        public ProBypass[] NgBypassList { get; set; }
        #endregion
        #endregion
        #region 压缩器数据
        #region 压缩器值
        #region 输入压缩
        /// <summary>
        /// Compressor values for input, speaker and output use ProRmsDrc, while their bypass flags
        /// live in the CompBypass_*_List arrays, so one compressor's full state spans two arrays.
        /// </summary>
        public ProRmsDrc[] Comp_In_List { get; set; }
        #endregion
        #region 扬声器压缩
        public ProRmsDrc[] Comp_Spk_List { get; set; }
        #endregion
        #region 输出压缩
        public ProRmsDrc[] Comp_Out_List { get; set; }
        #endregion
        #endregion
        #region GetComps
        /// <summary>
        /// Stage-keyed accessor pair over ProRmsDrc[], matching the three compressor value arrays.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProRmsDrc[] Get_Comps(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetComps
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetComps(Enum_Channel_Type channelType, ProRmsDrc[] data)
        {
        }
        #endregion
        #region 压缩器Bypass值
        #region 输入压缩
        /// <summary>
        /// Bypass flags use the shared ProBypass type, the same one used for the noise gate, AGC,
        /// extender, clipper, EQ and FIR bypass.
        /// </summary>
        public ProBypass[] CompBypass_In_List { get; set; }
        #endregion
        #region 输出压缩
        public ProBypass[] CompBypass_Out_List { get; set; }
        #endregion
        #region 扬声器压缩
        public ProBypass[] CompBypass_Spk_List { get; set; }
        #endregion
        #endregion
        #region Get_CompBypass
        /// <summary>
        /// Stage-keyed accessor pair for the compressor bypass arrays, separate from the
        /// Get_Comps/SetComps pair for the values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProBypass[] Get_CompBypass(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetCompBypass
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCompBypass(Enum_Channel_Type channelType, ProBypass[] data)
        {
        }
        #endregion
        #endregion
        #region AGC数据
        #region 值
        /// <summary>
        /// AGC values have a type of their own, ProAGC, with on/off held separately in
        /// AGCBypassList.
        /// </summary>
        public ProAGC[] AGCList { get; set; }
        #endregion
        #region Bypass
        public ProBypass[] AGCBypassList { get; set; }
        #endregion
        #endregion
        #region 扩展器数据
        #region 值
        /// <summary>
        /// Extender values reuse ProRmsDrc like the gate and compressors, again with a separate
        /// bypass array.
        /// </summary>
        public ProRmsDrc[] ExtendList { get; set; }
        #endregion
        #region Bypass
        public ProBypass[] ExtendBypassList { get; set; }
        #endregion
        #endregion
        #region 削峰器数据
        #region 值
        /// <summary>
        /// The clipper uses ProPeakDrc, the only dynamics block here not built on ProRmsDrc.
        /// </summary>
        public ProPeakDrc[] ClipList { get; set; }
        #endregion
        #region Bypass
        public ProBypass[] ClipBypassList { get; set; }
        #endregion
        #endregion
        #region 功放输出模式
        public ProAMPOutMode[] AMPOutModeList { get; set; }
        #endregion
        #region 模拟音频数据
        #region 模拟输入模式
        /// <summary>
        /// InputModeList uses ProInputMode, the same type later used for NoiseMux and
        /// AudioNoiseList.
        /// </summary>
        public ProInputMode[] InputModeList { get; set; }
        #endregion
        #region 设备最终输出选择
        /// <summary>
        /// Final output selection is a ProSource array, while the XLR input and output selections
        /// below use ProInSrc.
        /// </summary>
        public ProSource[] Final_Output_Sel { get; set; }
        #endregion
        #region XLR输入源选择
        public ProInSrc[] XLR_In_Sel_List { get; set; }
        #endregion
        #region XLR输出源选择
        public ProInSrc[] XLR_Out_Sel_List { get; set; }
        #endregion
        #region 数字输出模式
        /// <summary>
        /// Digital output modes are ProDigitalSignal entries with display names kept in the
        /// separate DigitalSignalNameList string array.
        /// </summary>
        public ProDigitalSignal[] DigitalSignalList { get; set; }

        public string[] DigitalSignalNameList { get; set; }
        #endregion
        #endregion
        #region 音频模块数据
        #region 模拟输入名称
        /// <summary>
        /// Analog input names are plain strings stored apart from InputModeList.
        /// </summary>
        public string[] InputModeNameList { get; set; }
        #endregion
        #region 输入EQBypass
        /// <summary>
        /// EQ bypass is kept per stage in three arrays; a stage's EQ state is split between these
        /// flags and the PEQ/DEQ lists further down.
        /// </summary>
        public ProBypass[] InEQBypassList { get; set; }
        #endregion
        #region 输出EQBypass
        public ProBypass[] OutEQBypassList { get; set; }
        #endregion
        #region speaker输出EQBypass
        public ProBypass[] SpkEQBypassList { get; set; }
        #endregion
        #region GetEQBypass
        /// <summary>
        /// Stage-keyed accessor pair over ProBypass[], matching the three EQ bypass arrays.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProBypass[] Get_EQBypass(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetEqBypass
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEqBypass(Enum_Channel_Type channelType, ProBypass[] data)
        {
        }
        #endregion
        #region 输入PEQ
        /// <summary>
        /// Each PEQ list has an int count property beside it; the class never compares the count
        /// with the array length, so InPeqCount can differ from InPeqList.Length if only one of
        /// them is set.
        /// </summary>
        public ProPeq[] InPeqList { get; set; }

        public int InPeqCount { get; set; }
        #endregion
        #region 输出PEQ
        public ProPeq[] OutPeqList { get; set; }

        public int OutPeqCount { get; set; }
        #endregion
        #region SPK输出PEQ
        public ProPeq[] SpkPeqList { get; set; }

        public int SpkPeqCount { get; set; }
        #endregion
        #region GetPeqList
        /// <summary>
        /// Stage-keyed getter for the three PEQ arrays; it returns the array alone, without the
        /// count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProPeq[] Get_PeqList(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetPeqList
        /// <summary>
        /// Takes the count together with the array, matching the paired list-and-count properties
        /// for In, Out and Spk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPeqList(Enum_Channel_Type channelType, ProPeq[] data, int count)
        {
        }
        #endregion
        #endregion
        #region 路由矩阵数据
        #region 输入名
        /// <summary>
        /// Routing input, output and route names are plain strings, separate from the channel-name
        /// arrays at the top.
        /// </summary>
        public string[] InputList { get; set; }
        #endregion
        #region 输出名
        public string[] OutputList { get; set; }
        #endregion
        #region 路由名
        public string[] RouteList { get; set; }
        #endregion
        #region Byte1---预设状态
        /// <summary>
        /// PresetIndex is a byte, so it can hold 0 to 255.
        /// </summary>
        public byte PresetIndex { get; set; }
        #endregion
        #region Byte2---SineWave/DAP
        public ProSineWave DevSineWave { get; set; }

        /// <summary>
        /// DevSineWave_DAP is typed ProPinkNoise, not ProSineWave, so it carries the pink-noise
        /// parameter shape.
        /// </summary>
        public ProPinkNoise DevSineWave_DAP { get; set; }
        #endregion
        #region Byte3---Pink噪声
        public ProPinkNoise DevPinkNoise { get; set; }
        #endregion
        #region Byte4---White噪声
        public ProWhiteNoise DevWhiteNoise { get; set; }
        #endregion
        #region Byte5---混响参数
        public ProReverb_Set DevReverb_Set { get; set; }
        #endregion
        #region Byte6---回声参数
        public ProEcho_Set DevEcho_Set { get; set; }
        #endregion
        #region ANC_Bypass
        /// <summary>
        /// ANC, reverb and echo bypass are single ProBypass values rather than arrays, so each is
        /// one flag for the device.
        /// </summary>
        public ProBypass DevANC_Bypass { get; set; }
        #endregion
        #region Reverb_Bypass
        public ProBypass DevReverb_Bypass { get; set; }
        #endregion
        #region Echo_Bypass
        public ProBypass DevEcho_Bypass { get; set; }
        #endregion
        #region Byte12---路由模式
        public ProRouteMode RouteMode { get; set; }
        #endregion
        #region Byte14---输入源选择
        public ProInSrc InSrc { get; set; }
        #endregion
        #region Byte15---G转增益
        /// <summary>
        /// G_Gain and MainGain reuse ProGain, the per-channel gain element type, as single
        /// device-wide values.
        /// </summary>
        public ProGain G_Gain { get; set; }
        #endregion
        #region Byte16---级联模式
        public ProInSrcMix InSrcMix { get; set; }
        #endregion
        #region OutModeSpeaker
        /// <summary>
        /// Output modes are held per entry in a ProOutMd array.
        /// </summary>
        public ProOutMd[] OutModeList { get; set; }
        #endregion
        #region 高电平触发电平选择
        public ProHiLevel HiLevelMode { get; set; }
        #endregion
        #region AUX模式
        public ProAuxMd AuxMd { get; set; }
        #endregion
        #region SPDIF模式
        public ProSpdifMd SPDIFMd { get; set; }
        #endregion
        #region 输入并矩阵
        public ProInAndMix InAndMix { get; set; }
        #endregion
        #region EQ模式
        public ProEqMode[] EqModeList { get; set; }
        #endregion
        #region 输入通道+48V相
        /// <summary>
        /// Powerlist and SensitivityLevel both use ProPhantomPower arrays, so only the property
        /// they sit in tells the two settings apart.
        /// </summary>
        public ProPhantomPower[] Powerlist { get; set; }
        #endregion
        #region SensitivityLevel
        public ProPhantomPower[] SensitivityLevel { get; set; }
        #endregion
        #region 优先输入选择
        /// <summary>
        /// PriorityInputList and Priority_Input_Sel_List share the ProPriority_Input type and are
        /// separate arrays.
        /// </summary>
        public ProPriority_Input[] PriorityInputList { get; set; }

        public ProPriority_Input[] Priority_Input_Sel_List { get; set; }

        /// <summary>
        /// This count is stored apart from ProPriority_Input_Param_List and, like the PEQ counts,
        /// is never checked against that array's length.
        /// </summary>
        public int In_Input_Param_Count { get; set; }

        public ProPriority_Input_Param[] ProPriority_Input_Param_List { get; set; }
        #endregion
        #region Main Gain
        public ProGain MainGain { get; set; }
        #endregion
        #region 输入模式460
        public ProInputMode_460 InputMode_460 { get; set; }
        #endregion
        #region 反馈抑制
        /// <summary>
        /// Feedback settings and feedback levels are two independent arrays of different types.
        /// </summary>
        public ProFeedBack[] FeedBacklist { get; set; }

        public ProFeedBackLevel[] FeedBackLevelList { get; set; }
        #endregion
        #endregion
        #region 自动混音器数据
        #region Input
        /// <summary>
        /// Auto-mixer inputs come as two arrays (ProAutoMix_In_Set and its _Ex variant), while the
        /// auto-mix output is a single object.
        /// </summary>
        public ProAutoMix_In_Set[] AutoMixInList { get; set; }
        #endregion
        #region Input_Ex
        public ProAutoMix_In_Set_Ex[] AutoMixInExList { get; set; }
        #endregion
        #region OutPut
        public ProAutoMix_Out_Set AutoMixOut { get; set; }
        #endregion
        #endregion
        #region 回声消除数据
        #region AECInList
        /// <summary>
        /// AEC keeps a per-channel array plus a single auto-mix entry of the same
        /// ProAEC_Channel_Set type; AECLevel and ANCLevel both use ProAEC_Level_Set.
        /// </summary>
        public ProAEC_Channel_Set[] AECInList { get; set; }
        #endregion
        #region AECAutoMix
        public ProAEC_Channel_Set AECAutoMix { get; set; }
        #endregion
        #region AECLevel
        public ProAEC_Level_Set AECLevel { get; set; }
        #endregion
        #region ANCLevel
        public ProAEC_Level_Set ANCLevel { get; set; }
        #endregion
        #region ANCInList
        /// <summary>
        /// ANC follows the same array-plus-auto-mix layout, and REFOutList reuses
        /// ProANC_Channel_Set for its entries.
        /// </summary>
        public ProANC_Channel_Set[] ANCInList { get; set; }
        #endregion
        #region ANCAutoMix
        public ProANC_Channel_Set ANCAutoMix { get; set; }
        #endregion
        #region REFOutList
        public ProANC_Channel_Set[] REFOutList { get; set; }
        #endregion
        #endregion
        #region AI_AFCANS数据
        /// <summary>
        /// All six AI settings share the ProAI_AFCANS type, so only the property tells them apart.
        /// </summary>
        public ProAI_AFCANS AI_AFC { get; set; }

        public ProAI_AFCANS AI_ANS_ANC { get; set; }

        public ProAI_AFCANS AI_ANS_AEC { get; set; }

        public ProAI_AFCANS AI_AEC { get; set; }

        public ProAI_AFCANS AI_AGC_AEC { get; set; }

        public ProAI_AFCANS AI_AGC_ANC { get; set; }
        #endregion
        #region 回声混响数据
        #region Echo_Reveb_InList
        /// <summary>
        /// Echo/reverb follows the same per-channel array plus single auto-mix entry layout as AEC
        /// and ANC.
        /// </summary>
        public ProEcho_Reverb_Channel_Set[] Echo_Reveb_InList { get; set; }
        #endregion
        #region Echo_Reveb_AutoMix
        public ProEcho_Reverb_Channel_Set Echo_Reveb_AutoMix { get; set; }
        #endregion
        #endregion
        #region 摄像头
        #region CameraFunctionSet
        /// <summary>
        /// Camera function and status are single objects, while channel and tracking-mic settings
        /// are arrays with mic names held in a separate string array.
        /// </summary>
        public ProCameraFunctionSet CameraFunctionSet { get; set; }
        #endregion
        #region CameraStatusRead
        public ProCameraStatusRead CameraStatusRead { get; set; }
        #endregion
        #region CameraChannelSetList
        public ProCameraChannelSet[] CameraChannelSetList { get; set; }
        #endregion
        #region CameraTrackMicSet
        public ProCameraTrackMicSet[] CameraTrackMicSet { get; set; }
        #endregion
        #region CameraTrackMicNameSet
        public string[] CameraTrackMicNameSet { get; set; }
        #endregion
        #region CamTrackCommParamSet
        public ProCamTrackCommParamSet CamTrackCommParamSet { get; set; }
        #endregion
        #endregion
        #region FirData
        /// <summary>
        /// FIR data is split into In and Spk dictionaries, each mapping a string key to a list of
        /// FIRDataSet; a null dictionary and a missing key are two different cases for readers.
        /// </summary>
        public Dictionary<string, List<FIRDataSet>> FirData_In { get; set; }

        public Dictionary<string, List<FIRDataSet>> FirData_Spk { get; set; }
        #endregion
        #region FirChunk
        /// <summary>
        /// FIR chunk values are plain int lists per side, separate from the keyed FIR data.
        /// </summary>
        public List<int> FirChunk_In { get; set; }

        public List<int> FirChunk_Spk { get; set; }
        #endregion
        #region FirParam
        public List<FIRParam> FirParam_In { get; set; }

        public List<FIRParam> FirParam_Spk { get; set; }
        #endregion
        #region FirEnd
        /// <summary>
        /// A single FIREnd is shared by both the In and Spk sides.
        /// </summary>
        public FIREnd FirEnd { get; set; }
        #endregion
        #region FIRBps_List
        /// <summary>
        /// FIR bypass flags and names are also string-keyed dictionaries per side; nothing links
        /// the keys across FirData, FIRBps and FIRName, so a key present in one may be absent from
        /// another.
        /// </summary>
        public Dictionary<string, ProBypass> FIRBps_In_List { get; set; }

        public Dictionary<string, ProBypass> FIRBps_Spk_List { get; set; }
        #endregion
        #region FIRName_List
        public Dictionary<string, ProName64Bit> FIRName_In_List { get; set; }

        public Dictionary<string, ProName64Bit> FIRName_Spk_List { get; set; }
        #endregion
        #region GetBypassFIR
        /// <summary>
        /// Works with ProBypass arrays selected by stage, while the FIR bypass flags above are
        /// stored in string-keyed dictionaries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProBypass[] Get_BypassFIR(Enum_Channel_Type channelType)
        {
            return null;
        }
        #endregion
        #region SetBypassFIR
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBypassFIR(Enum_Channel_Type channelType, ProBypass[] data)
        {
        }
        #endregion
        #region 交换机数据
        #region SwitchIN1_6
        /// <summary>
        /// The four switch groups are single ProSwitch values, each holding the setting for one
        /// input group.
        /// </summary>
        public ProSwitch In_SwitchIN1_6 { get; set; }
        #endregion
        #region SwitchIN7_8
        public ProSwitch In_SwitchIN7_8 { get; set; }
        #endregion
        #region SwitchAux
        public ProSwitch In_SwitchAux { get; set; }
        #endregion
        #region SwitchOptix_Coax
        public ProSwitch In_SwitchOptix_Coax { get; set; }
        #endregion
        #endregion
        #region 输出转换Spk
        public ProRemOut RemOut { get; set; }
        #endregion
        #region NoiseMux
        /// <summary>
        /// NoiseMux is a single ProInputMode, while AudioNoiseList is an array of the same type.
        /// </summary>
        public ProInputMode NoiseMux { get; set; }
        #endregion
        #region AudioNoiseList
        public ProInputMode[] AudioNoiseList { get; set; }
        #endregion
        #region GPIO模块
        #region GPIOList
        /// <summary>
        /// GPIO settings are held per entry in one ProGPIO array.
        /// </summary>
        public ProGPIO[] GPIOList { get; set; }
        #endregion
        #endregion
        #region PC上位机数据
        #region PresetLockParam
        public ProPresetLockParam PresetLockParam { get; set; }
        #endregion
        #endregion
        #region Amplifier Config Module
        #region WorkModeList
        /// <summary>
        /// Work mode and impedance selection are typed arrays, while impedances and the power,
        /// current and voltage limits below are stored as ArrayFloatModel arrays.
        /// </summary>
        public ProWorkMode[] WorkModeList { get; set; }
        #endregion
        #region AMPImpedanceList
        public ProAMPImpedance[] AMPImpedanceList { get; set; }
        #endregion
        #region AMPImpedances
        public ArrayFloatModel[] AMPImpedances { get; set; }
        #endregion
        #region AMPPowerLimitList
        public ArrayFloatModel[] AMPPowerLimitList { get; set; }
        #endregion
        #region AMPCurrentLimitList
        public ArrayFloatModel[] AMPCurrentLimitList { get; set; }
        #endregion
        #region AMPVoltageLimitList
        public ArrayFloatModel[] AMPVoltageLimitList { get; set; }
        #endregion
        #endregion
        #region sum DEQInCount
        /// <summary>
        /// DEQ counts are stored apart from the DEQ arrays and, like the PEQ counts, are not
        /// checked against their lengths.
        /// </summary>
        public int InDeqCount { get; set; }
        #endregion
        #region sum DEQOutCount
        public int OutDeqCount { get; set; }
        #endregion
        #region sum DEQSpkCount
        public int SpkDeqCount { get; set; }
        #endregion
        #region In DEQList
        /// <summary>
        /// DEQ parameter arrays, one per stage (In, Out, Spk), matching the three count properties
        /// above.
        /// </summary>
        public ProDeq[] InDeqList { get; set; }
        #endregion
        #region Out DEQList
        public ProDeq[] OutDeqList { get; set; }
        #endregion
        #region Spk DEQList
        public ProDeq[] SpkDeqList { get; set; }
        #endregion
        #region SetDeqList
        /// <summary>
        /// Unlike SetPeqList, this takes no count; DEQ counts are set separately through
        /// SetDEQItemCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDeqList(Enum_Channel_Type channelType, ProDeq[] data)
        {
        }
        #endregion
        #region SetDeqItemCount
        /// <summary>
        /// Takes one int for the chosen stage, matching the InDeqCount, OutDeqCount and SpkDeqCount
        /// properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDEQItemCount(Enum_Channel_Type channelType, int data)
        {
        }
        #endregion
        #region 喇叭预设状态
        #region SPEAKER_PRESET_NAME_List
        /// <summary>
        /// Speaker preset names and lock flags are two separate arrays; nothing here pairs a name
        /// with its lock flag.
        /// </summary>
        public ProSPEAKER_PRESET_NAME[] SPEAKER_PRESET_NAME_List { get; set; }
        #endregion
        #region Speaker_Preset_Lock_Flag_List
        public ProSpeaker_Preset_Lock_Flag[] Speaker_Preset_Lock_Flag_List { get; set; }
        #endregion
        #endregion
        #region 通道输出功放匹配关系
        #region channelAMPSel
        /// <summary>
        /// Output-to-amplifier mapping is held per entry in a ProChannelAMPSel array.
        /// </summary>
        public ProChannelAMPSel[] channelAMPSel { get; set; }
        #endregion
        #endregion
    }
}
