/*
 * Holds one device's full parameter set as a flat group of public auto-properties with no logic,
 * no explicit constructor and no validation. Per-channel settings sit in parallel arrays grouped
 * by the Src, In, Out, Spk and Final prefixes, next to counts, identity fields, stored preset
 * tables and FIR data keyed by string. Nothing here links an array's length to its matching count
 * or to the other arrays in its group, so callers must keep those consistent themselves. Every
 * reference-typed member starts null and every numeric member starts at zero until a caller
 * assigns it.
 */
using AppHelper;
using System;
using System.Collections.Generic;



namespace DevOperate
{

	/// <summary>
	/// Only the implicit parameterless constructor exists, so after new DevPreset() every array,
	/// list and dictionary is null, and reading an element before assignment, such as
	/// InGainList[0], throws NullReferenceException.
	/// </summary>
	public class DevPreset
	{
		/// <summary>
		/// A plain int with no range check, defaulting to zero, so a zero here cannot be told apart
		/// from a value that was never assigned.
		/// </summary>
		public int PortType
		{
			get;
			set;
		}

		public NetDev NetDev
		{
			get;
			set;
		}

		public string IP
		{
			get;
			set;
		}

		/// <summary>
		/// Each array setter stores the reference it is given, so a caller that keeps the same
		/// array and later edits an element also changes what this preset holds; this applies to
		/// every array-typed property in the class.
		/// </summary>
		public string[] SrcChannelList
		{
			get;
			set;
		}

		public string[] InChannelList
		{
			get;
			set;
		}

		public string[] OutChannelList
		{
			get;
			set;
		}

		public string[] SpkChannelList
		{
			get;
			set;
		}

		public string[] FinalChannelList
		{
			get;
			set;
		}

		public string[] SrcNameList
		{
			get;
			set;
		}

		public string[] InNameList
		{
			get;
			set;
		}

		public string[] OutNameList
		{
			get;
			set;
		}

		public string[] SpkNameList
		{
			get;
			set;
		}

		public string[] FinalNameList
		{
			get;
			set;
		}

		public ProChanel_Name_Set[] SrcChannelNameList
		{
			get;
			set;
		}

		public ProChanel_Name_Set[] InChannelNameList
		{
			get;
			set;
		}

		public ProChanel_Name_Set[] OutChannelNameList
		{
			get;
			set;
		}

		public ProChanel_Name_Set[] SpkChannelNameList
		{
			get;
			set;
		}

		public ProChanel_Name_Set[] FinalChannelNameList
		{
			get;
			set;
		}

		/// <summary>
		/// Only four delay arrays exist (Src, In, Out, Spk), unlike the five-member name and gain
		/// groups, so code that walks all five groups must not expect a Final delay entry.
		/// </summary>
		public ProDelay[] SrcDelayList
		{
			get;
			set;
		}

		public ProDelay[] InDelayList
		{
			get;
			set;
		}

		public ProDelay[] OutDelayList
		{
			get;
			set;
		}

		public ProDelay[] SpkDelayList
		{
			get;
			set;
		}

		public BaseMode BaseMode
		{
			get;
			set;
		}

		public ProGain[] SrcGainList
		{
			get;
			set;
		}

		public ProGain[] InGainList
		{
			get;
			set;
		}

		public ProGain[] OutGainList
		{
			get;
			set;
		}

		public ProGain[] SpkGainList
		{
			get;
			set;
		}

		public ProGain[] FinalGainList
		{
			get;
			set;
		}

		public ProGainLimit[] Gain_Limit_Src_List
		{
			get;
			set;
		}

		public ProGainLimit[] Gain_Limit_In_List
		{
			get;
			set;
		}

		public ProGainLimit[] Gain_Limit_Out_List
		{
			get;
			set;
		}

		public ProGainLimit[] Gain_Limit_Spk_List
		{
			get;
			set;
		}

		public ProGainLimit[] Gain_Limit_Final_List
		{
			get;
			set;
		}

		/// <summary>
		/// Only the Src and Final groups carry a signal range array; In, Out and Spk have none.
		/// </summary>
		public ProFloatVal[] Signal_Range_Src_List
		{
			get;
			set;
		}

		public ProFloatVal[] Signal_Range_Final_List
		{
			get;
			set;
		}

		public ProHlpf[] InHpfList
		{
			get;
			set;
		}

		public ProHlpf[] InLpfList
		{
			get;
			set;
		}

		public ProHlpf[] OutHpfList
		{
			get;
			set;
		}

		public ProHlpf[] OutLpfList
		{
			get;
			set;
		}

		public ProHlpf[] SpkHpfList
		{
			get;
			set;
		}

		public ProHlpf[] SpkLpfList
		{
			get;
			set;
		}

		public ProDspVu[] InVuList
		{
			get;
			set;
		}

		public ProDspVu[] OutVuList
		{
			get;
			set;
		}

		public string[] MixerNameList
		{
			get;
			set;
		}

		public string[] MixerNameInList
		{
			get;
			set;
		}

		public string[] MixerNameOutList
		{
			get;
			set;
		}

		public ProMixer[] MixerList
		{
			get;
			set;
		}

		public ProMixer[] MixerInList
		{
			get;
			set;
		}

		public ProMixer[] MixerOutList
		{
			get;
			set;
		}

		public ProRmsDrc[] NoiseGateList
		{
			get;
			set;
		}

		public ProBypass[] NgBypassList
		{
			get;
			set;
		}

		public ProRmsDrc[] Comp_In_List
		{
			get;
			set;
		}

		public ProRmsDrc[] Comp_Out_List
		{
			get;
			set;
		}

		public ProRmsDrc[] Comp_Spk_List
		{
			get;
			set;
		}

		public ProBypass[] CompBypass_In_List
		{
			get;
			set;
		}

		public ProBypass[] CompBypass_Out_List
		{
			get;
			set;
		}

		public ProBypass[] CompBypass_Spk_List
		{
			get;
			set;
		}

		public ProRmsDrc[] ExtendList
		{
			get;
			set;
		}

		public ProBypass[] ExtendBypassList
		{
			get;
			set;
		}

		public ProPeakDrc[] ClipList
		{
			get;
			set;
		}

		public ProBypass[] ClipBypassList
		{
			get;
			set;
		}

		public ProAMPOutMode[] AMPOutModeList
		{
			get;
			set;
		}

		public ProInputMode[] InputModeList
		{
			get;
			set;
		}

		public ProSource[] Final_Output_Sel
		{
			get;
			set;
		}

		public ProInSrc[] XLR_In_Sel_List
		{
			get;
			set;
		}

		public ProInSrc[] XLR_Out_Sel_List
		{
			get;
			set;
		}

		public string[] InputModeNameList
		{
			get;
			set;
		}

		public ProBypass[] InEQBypassList
		{
			get;
			set;
		}

		public ProBypass[] OutEQBypassList
		{
			get;
			set;
		}

		public ProBypass[] SpkEQBypassList
		{
			get;
			set;
		}

		public ProPeq[] InPeqList
		{
			get;
			set;
		}

		/// <summary>
		/// InPeqCount is a separate int, not derived from InPeqList.Length, so assigning a new
		/// array leaves the count unchanged and both must be updated together; OutPeqCount and
		/// SpkPeqCount follow the same rule.
		/// </summary>
		public int InPeqCount
		{
			get;
			set;
		}

		public int OutPeqCount
		{
			get;
			set;
		}

		public ProPeq[] OutPeqList
		{
			get;
			set;
		}

		public ProPeq[] SpkPeqList
		{
			get;
			set;
		}

		public int SpkPeqCount
		{
			get;
			set;
		}

		/// <summary>
		/// The Deq counts follow the same rule as the Peq counts: InDeqCount = 10 with a 6-entry
		/// InDeqList is accepted, and indexing the list up to the count would throw
		/// IndexOutOfRangeException at index 6.
		/// </summary>
		public int InDeqCount
		{
			get;
			set;
		}

		public int OutDeqCount
		{
			get;
			set;
		}

		public ProDeq[] InDeqList
		{
			get;
			set;
		}

		public ProDeq[] OutDeqList
		{
			get;
			set;
		}

		public ProSineWave DevSineWave
		{
			get;
			set;
		}

		public ProPinkNoise DevSineWave_DAP
		{
			get;
			set;
		}

		public ProPinkNoise DevPinkNoise
		{
			get;
			set;
		}

		public ProWhiteNoise DevWhiteNoise
		{
			get;
			set;
		}

		public ProRouteMode RouteMode
		{
			get;
			set;
		}

		/// <summary>
		/// SouceNum, InputNum, OutputNum, SpeakNum and FinalNum are each stored on their own and
		/// never checked against the matching arrays, so InputNum = 8 alongside a 4-entry
		/// InGainList is accepted as is.
		/// </summary>
		public int SouceNum
		{
			get;
			set;
		}

		public int InputNum
		{
			get;
			set;
		}

		public int OutputNum
		{
			get;
			set;
		}

		public int SpeakNum
		{
			get;
			set;
		}

		public int FinalNum
		{
			get;
			set;
		}

		/// <summary>
		/// As a byte this holds only 0 to 255; an int cast into it in an unchecked context keeps
		/// the low eight bits, so (byte)256 becomes 0 and (byte)257 becomes 1.
		/// </summary>
		public byte PresetIndex
		{
			get;
			set;
		}

		public ProDevInf DevInf
		{
			get;
			set;
		}

		public string[] ModuleList
		{
			get;
			set;
		}

		public string Guid
		{
			get;
			set;
		}

		/// <summary>
		/// Proid and Addr1 are uint (0 to 4294967295) while Addr is ushort (0 to 65535); narrowing
		/// into Addr needs an explicit cast that drops high bits when unchecked, for example
		/// (ushort)65536 is 0.
		/// </summary>
		public uint Proid
		{
			get;
			set;
		}

		public uint Addr1
		{
			get;
			set;
		}

		public ushort Addr
		{
			get;
			set;
		}

		public int Xh
		{
			get;
			set;
		}

		public string DevName
		{
			get;
			set;
		}

		public string FactName
		{
			get;
			set;
		}

		public string Unit
		{
			get;
			set;
		}

		/// <summary>
		/// Keyed by int, so keys may have gaps, such as 0 and 5 with nothing between, unlike the
		/// zero-based arrays; the indexer replaces an existing key, while Add with a duplicate key
		/// throws ArgumentException.
		/// </summary>
		public Dictionary<int, ChannelLink> InGains
		{
			get;
			set;
		}

		public Dictionary<int, ChannelLink> OutGains
		{
			get;
			set;
		}

		public string[] RouteList
		{
			get;
			set;
		}

		public int[] EqShowNum
		{
			get;
			set;
		}

		public DevArchive[] Aarhive
		{
			get;
			set;
		}

		public string[] AarhiveNames
		{
			get;
			set;
		}

		/// <summary>
		/// BootPreset and CurrentPreset are uint while PresetIndex is a byte, so a value such as
		/// 300 fits here but would wrap to 44 if cast into PresetIndex.
		/// </summary>
		public uint BootPreset
		{
			get;
			set;
		}

		public uint CurrentPreset
		{
			get;
			set;
		}

		public byte[] PresetFlag
		{
			get;
			set;
		}

		public string CpuId
		{
			get;
			set;
		}

		public ProPeq[] InEqPreset
		{
			get;
			set;
		}

		public string[] InEqPresetNames
		{
			get;
			set;
		}

		public ProPeq[] OutEqPreset
		{
			get;
			set;
		}

		public string[] OutEqPresetNames
		{
			get;
			set;
		}

		public ProPeq[] SpkEqPreset
		{
			get;
			set;
		}

		public string[] SpkEqPresetNames
		{
			get;
			set;
		}

		public ProHlpf[] InHpfPreset
		{
			get;
			set;
		}

		public ProHlpf[] InLpfPreset
		{
			get;
			set;
		}

		public ProHlpf[] OutHpfPreset
		{
			get;
			set;
		}

		public ProHlpf[] OutLpfPreset
		{
			get;
			set;
		}

		public ProHlpf[] SpkHpfPreset
		{
			get;
			set;
		}

		public ProHlpf[] SpkLpfPreset
		{
			get;
			set;
		}

		public ProInSrc InSrc
		{
			get;
			set;
		}

		public ProInSrcMix InSrcMix
		{
			get;
			set;
		}

		public ProOutMd[] OutModeList
		{
			get;
			set;
		}

		public ProHiLevel HiLevelMode
		{
			get;
			set;
		}

		public ProAuxMd AuxMd
		{
			get;
			set;
		}

		public ProSpdifMd SPDIFMd
		{
			get;
			set;
		}

		public ProInAndMix InAndMix
		{
			get;
			set;
		}

		/// <summary>
		/// A newly created bool array starts with every element false, so an entry that was never
		/// set reads as false rather than failing.
		/// </summary>
		public bool[] IEqCountList
		{
			get;
			set;
		}

		public bool[] OEqCountList
		{
			get;
			set;
		}

		public bool[] SEqCountList
		{
			get;
			set;
		}

		public bool[] IShowPhaseList
		{
			get;
			set;
		}

		public bool[] OShowPhaseList
		{
			get;
			set;
		}

		public ProGain MainGain
		{
			get;
			set;
		}

		public ProPhantomPower[] Powerlist
		{
			get;
			set;
		}

		public ProPhantomPower[] SensitivityLevel
		{
			get;
			set;
		}

		public ProPriority_Input[] PriorityInputList
		{
			get;
			set;
		}

		public ProFeedBack[] FeedBacklist
		{
			get;
			set;
		}

		public ProFeedBackLevel[] FeedBackLevelList
		{
			get;
			set;
		}

		public ProAutoMix_In_Set[] AutoMixInList
		{
			get;
			set;
		}

		public ProAutoMix_In_Set_Ex[] AutoMixInExList
		{
			get;
			set;
		}

		public ProAutoMix_Out_Set AutoMixOut
		{
			get;
			set;
		}

		public ProCameraFunctionSet CameraFunctionSet
		{
			get;
			set;
		}

		public ProCamTrackCommParamSet CamTrackCommParamSet
		{
			get;
			set;
		}

		public ProCameraStatusRead CameraStatusRead
		{
			get;
			set;
		}

		public ProCameraChannelSet[] CameraChannelSetList
		{
			get;
			set;
		}

		public ProCameraTrackMicSet[] CameraTrackMicSet
		{
			get;
			set;
		}

		public string[] CameraTrackMicNameSet
		{
			get;
			set;
		}

		public ProDevBaudrate[] DevBaudrate
		{
			get;
			set;
		}

		public string[] DevBaudrateName
		{
			get;
			set;
		}

		public ProInputMode[] AudioNoiseList
		{
			get;
			set;
		}

		public ProInputMode NoiseMux
		{
			get;
			set;
		}

		public ProAEC_Channel_Set AECAutoMix
		{
			get;
			set;
		}

		public ProANC_Channel_Set ANCAutoMix
		{
			get;
			set;
		}

		public ProAEC_Level_Set AECLevel
		{
			get;
			set;
		}

		public ProAEC_Level_Set ANCLevel
		{
			get;
			set;
		}

		public ProAEC_Channel_Set[] AECInList
		{
			get;
			set;
		}

		public ProANC_Channel_Set[] ANCInList
		{
			get;
			set;
		}

		public ProAI_AFCANS AI_AFC
		{
			get;
			set;
		}

		public ProAI_AFCANS AI_ANS_ANC
		{
			get;
			set;
		}

		public ProAI_AFCANS AI_ANS_AEC
		{
			get;
			set;
		}

		public ProAI_AFCANS AI_AEC
		{
			get;
			set;
		}

		public ProAI_AFCANS AI_AGC_AEC
		{
			get;
			set;
		}

		public ProAI_AFCANS AI_AGC_ANC
		{
			get;
			set;
		}

		public ProANC_Channel_Set[] REFOutList
		{
			get;
			set;
		}

		public ProGPIO[] GPIOList
		{
			get;
			set;
		}

		public ProPresetLockParam PresetLockParam
		{
			get;
			set;
		}

		public ProWorkMode[] WorkModeList
		{
			get;
			set;
		}

		public ProAMPImpedance[] AMPImpedanceList
		{
			get;
			set;
		}

		public ArrayFloatModel[] AMPPowerLimitList
		{
			get;
			set;
		}

		public ArrayFloatModel[] AMPCurrentLimitList
		{
			get;
			set;
		}

		public ArrayFloatModel[] AMPVoltageLimitList
		{
			get;
			set;
		}

		/// <summary>
		/// Keyed by string; with the default comparer, lookups are ordinal and case-sensitive, so
		/// keys differing only in case become separate entries unless the assigned dictionary was
		/// built with another comparer.
		/// </summary>
		public Dictionary<string, List<FIRDataSet>> FirData_In
		{
			get;
			set;
		}

		public Dictionary<string, List<FIRDataSet>> FirData_Spk
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike the arrays above, these lists can grow or shrink through Add and Remove on the
		/// same instance, so their Count can change without this setter being called.
		/// </summary>
		public List<int> FirChunk_In
		{
			get;
			set;
		}

		public List<int> FirChunk_Spk
		{
			get;
			set;
		}

		public List<FIRParam> FirParam_In
		{
			get;
			set;
		}

		public List<FIRParam> FirParam_Spk
		{
			get;
			set;
		}

		/// <summary>
		/// A single FirEnd is shared by both FIR groups, while the other FIR members come in _In
		/// and _Spk pairs.
		/// </summary>
		public FIREnd FirEnd
		{
			get;
			set;
		}

		/// <summary>
		/// Bypass flags per FIR entry are looked up by string key; the indexer throws
		/// KeyNotFoundException for a missing key, while TryGetValue returns false instead.
		/// </summary>
		public Dictionary<string, ProBypass> FIRBps_In_List
		{
			get;
			set;
		}

		public Dictionary<string, ProBypass> FIRBps_Spk_List
		{
			get;
			set;
		}

		/// <summary>
		/// Nothing requires the name and bypass dictionaries to hold the same keys, so a key found
		/// in FIRBps_In_List may be missing from FIRName_In_List, and the same holds for the Spk
		/// pair.
		/// </summary>
		public Dictionary<string, ProName64Bit> FIRName_In_List
		{
			get;
			set;
		}

		public Dictionary<string, ProName64Bit> FIRName_Spk_List
		{
			get;
			set;
		}
	}
}
