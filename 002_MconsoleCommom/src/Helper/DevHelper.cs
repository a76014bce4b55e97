using System.Collections;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using DevOperate;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using static System.Convert;

// 参数对应帮助类

namespace Mconsole.Commom.Helper
{
    using System.Runtime.CompilerServices;
    using System.Dynamic;

    /// <summary>
    /// 参数对应帮助类
    /// </summary>
    public partial class DevHelper
    {
        /// <summary>
        /// Process-wide table shared by every caller of this class, keyed first by a uint and then
        /// by a string; the concurrent dictionary types allow reads and writes from several threads
        /// without outside locking.
        /// </summary>
        public static ConcurrentDictionary<uint, ConcurrentDictionary<string, ChannelPreset>> ChannelPresetDefList =
            new ConcurrentDictionary<uint, ConcurrentDictionary<string, ChannelPreset>>();

        /// <summary>
        /// 得到设备显示名称
        /// </summary>
        /// <param name="related">设备相关信息</param>
        /// <returns>设备名称</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDeviceShowName(DevRelatedInfo related)
        {
            // All three start as null on purpose: the return expression tests them for null to
            // choose between the "factory device" form, the plain NAME form and Resources.unknown.
            string devName = null;
            string devTransName = null;
            string factName  = null;
            // DEV_INFO is JSON text parsed into string keys with object values. Newtonsoft gives
            // JSON strings back as string, so the (string) casts below work for string fields and
            // throw InvalidCastException for numbers or booleans. A null DEV_INFO makes
            // DeserializeObject throw before any lookup.
            var def=JsonConvert.DeserializeObject<Dictionary<string, object>>(related.Current_MD.DEV_INFO);
            if (def.ContainsKey(ConstArray.DEV_NAME))
            {
                devName = (string)def[ConstArray.DEV_NAME];
                // The raw name is first turned into a lookup key by ApplyTransString and then
                // resolved through TransList. When the lookup gives null or empty text the
                // untranslated DEV_NAME is kept, so names without a translation still display.
                var transname=ApplyTransString(devName);
                var transval = TransList.GetSensitiveParamsValue(transname);
                if (!string.IsNullOrEmpty(transval))
                {
                    devName = transval;
                }
            }

            if (def.ContainsKey(ConstArray.NAME))
            {
                devTransName = (string)def[ConstArray.NAME];
                var transname = ApplyTransString(devTransName);
                var transval = TransList.GetSensitiveParamsValue(transname);
                if (!string.IsNullOrEmpty(transval))
                {
                    devTransName = transval;
                }
            }

            // FACT is taken as-is with no translation; if FACTORY is also present it is read next
            // and replaces this value, so FACTORY wins when both keys exist.
            if (def.ContainsKey(ConstArray.FACT))
            {
                factName = (string) def[ConstArray.FACT];
            }
            if (def.ContainsKey(ConstArray.FACTORY))
            {
                factName = (string) def[ConstArray.FACTORY];
                var transname = ApplyTransString(factName);
                var transval = TransList.GetSensitiveParamsValue(transname);
                if (!string.IsNullOrEmpty(transval))
                {
                    factName = transval;
                }
            }

            // Worked cases: FACTORY "A" with DEV_NAME "B" gives "A B"; NAME "N" alone gives "N";
            // none of the three keys gives Resources.unknown. If either factName or devName is
            // set, NAME is ignored, and a null part joins as empty text, so DEV_NAME "B" alone
            // gives " B" with a leading space.
            return 
				factName == null && devName == null
                    ? (devTransName == null ? Resources.unknown : devTransName)
                    : factName + " " + devName;
        }


        /// <summary>
        /// 得到设备名称
        /// </summary>
        /// <param name="related">设备相关信息</param>
        /// <returns>设备名称</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDeviceDevName(DevRelatedInfo related)
        {
            string devName = null;
            // Same JSON parsing and translation lookup as GetDeviceShowName, limited to DEV_NAME.
            // The result is null, not Resources.unknown, when DEV_INFO has no such key or holds
            // JSON null there.
            var def = JsonConvert.DeserializeObject<Dictionary<string, object>>(related.Current_MD.DEV_INFO);

            if (def.ContainsKey(ConstArray.DEV_NAME))
            {
                devName = (string)def[ConstArray.DEV_NAME];
                var transname = ApplyTransString(devName);
                var transval = TransList.GetSensitiveParamsValue(transname);
                if (!string.IsNullOrEmpty(transval))
                {
                    devName = transval;
                }
            }
            return devName;
        }

        /// <summary>
        /// 得到厂家 名称
        /// </summary>
        /// <param name="related">设备相关信息</param>
        /// <returns>厂家名称</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDeviceFactName(DevRelatedInfo related)
        {

            string FactName = null;
            string devTransName = null;

            // Pairs the factory text with the translated NAME entry rather than DEV_NAME. As in
            // GetDeviceShowName, FACTORY read below replaces FACT when both are present, and only
            // FACTORY is translated.
            var def = JsonConvert.DeserializeObject<Dictionary<string, object>>(related.Current_MD.DEV_INFO);

            if (def.ContainsKey(ConstArray.NAME))
            {
                devTransName = (string)def[ConstArray.NAME];
                var transname = ApplyTransString(devTransName);
                var transval = TransList.GetSensitiveParamsValue(transname);
                if (!string.IsNullOrEmpty(transval))
                {
                    devTransName = transval;
                }
            }

            if (def.ContainsKey(ConstArray.FACT))
            {
                FactName = (string)def[ConstArray.FACT];
            }

            if (def.ContainsKey(ConstArray.FACTORY))
            {
                FactName = (string)def[ConstArray.FACTORY];
                var transname = ApplyTransString(FactName);
                var transval = TransList.GetSensitiveParamsValue(transname);
                if (!string.IsNullOrEmpty(transval))
                {
                    FactName = transval;
                }
            }

            // With FactName "A" and NAME "N" the result is "A N"; when both are null it is
            // Resources.unknown. When only one is set the other joins as empty text, e.g. NAME "N"
            // alone gives " N".
            return
                FactName == null && devTransName == null
                    ? (devTransName == null ? Resources.unknown : devTransName)
                    : FactName + " " + devTransName;
        }

        /// <summary>
        /// 得到为设备对象
        /// </summary>
        /// <param name="mdDt">设备模块接口定义模块指标值</param>
        /// <param name="curDevRel">设备相关信息</param>
        /// <param name="dm">设备对象</param>
        /// <returns>设备对象</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DevMess InlitDevMess(List<ModIndexModel> mdDt, DevRelatedInfo curDevRel, DevMess dm)
        {
            // 合成最终参数
            var listdef = from x in mdDt
                          where x.MODULE != null
                          from d in x.PARAM_VALUE
                          where d.PARAM != null
                          select d;
            // listdef above is a deferred query: every listdef.ToList() below re-reads mdDt and
            // builds a fresh list. Those lists share the same ParamModel objects, so a helper that
            // writes a field on one of them changes what later helpers see. Rows with a null
            // MODULE and parameters with a null PARAM never reach listdef.
            dm.DevRelInfo = curDevRel;
            // Operation is allowed for every device whose type is not ConstDef.Ctype. A Ctype
            // device qualifies only when Current_MD.NAME exactly matches, case-sensitively, one of
            // the model strings listed.
            dm.AmpIsCanOper = dm.DevRelInfo.Type != ConstDef.Ctype ||
                              dm.DevRelInfo.Current_MD.NAME == "GAP AMP" ||
                              dm.DevRelInfo.Current_MD.NAME == "DPA-6630" ||
                              dm.DevRelInfo.Current_MD.NAME == "DPA-6620" ||
                              dm.DevRelInfo.Current_MD.NAME == "DPA-6600" ||
                              dm.DevRelInfo.Current_MD.NAME == "DPA-5615" ||
                              dm.DevRelInfo.Current_MD.NAME == "DPA-5610" ||
                              dm.DevRelInfo.Current_MD.NAME == "DPA-5600"||
							  dm.DevRelInfo.Current_MD.NAME == "DPA-6400" ||
			   dm.DevRelInfo.Current_MD.NAME == "DPA-6410";
            // PRS-5000D.端口设置
            if (dm.DevRelInfo.Current_MD.MODULE == "PRS-5000D PORT")
            {
                // Runs only when the current module is the port-setting module. MODULE.Contains is
                // called on every mdDt row here, so a row with a null MODULE throws
                // NullReferenceException. dm is reassigned to whatever GetPortMess returns, so all
                // later steps work on that object.
                var modules = mdDt.Where(m => m.MODULE.Contains("PORT")).ToList();
                dm = GetPortMess(modules, listdef, dm);
            }
            // Per-type FIR chunk limits keyed by resource strings, each a two-element uint array:
            // {2, 20} for the first type group and {1, 10} for the second. For a type matching
            // neither group the table stays empty when it is handed to InitFirParam.
            var SpecialFirChunkCount = new Dictionary<string, uint[]>();
            if (dm.DevRelInfo.TypeVal == DAP4025.Itfc.未知1 || dm.DevRelInfo.TypeVal == DAP9211.Itfc.未知3)
            {
                SpecialFirChunkCount.Add(Resources.FirChunkCountHPF, new uint[] { 2, 20 });
                SpecialFirChunkCount.Add(Resources.FirChunkCountLPF, new uint[] { 2, 20 });
            }

            if (dm.DevRelInfo.TypeVal == DAP4025.Itfc.未知2 || dm.DevRelInfo.TypeVal == DAP9211.Itfc.未知4 ||
                dm.DevRelInfo.TypeVal == DAP4014.Itfc.未知1 || dm.DevRelInfo.TypeVal == DAP4014.Itfc.未知2)
            {
                SpecialFirChunkCount.Add(Resources.FirChunkCountHPF, new uint[] { 1, 10 });
                SpecialFirChunkCount.Add(Resources.FirChunkCountLPF, new uint[] { 1, 10 });
            }
            // 基本参数
            var ampoutmodelist = InitAMPOutModeList(mdDt, listdef.ToList());
            dm.AMPOutMode = ampoutmodelist;
            dm.AMPMonoMode = new ProAMPMonoMode(listdef.ToList());

            var firDef = listdef.Where(d => d.MODULE == VoiceControlSystem.FirFilterModule).ToList();
            // FIR parameters are set up only when the FIR filter module contributes more entries
            // than ConstArray.IntList[6].
            if (firDef.Count > ConstArray.IntList[6])
            {
                InitFirParam(dm, mdDt, listdef.ToList(), SpecialFirChunkCount);
            }
            // Exact name match: only that model reads FIR phase data, and other devices keep their
            // incoming FIR_PhaseList.
            if (dm.DevRelInfo.Current_MD.NAME == "MPA-H12")
            {
                var firData = listdef.Where(d => d.PARAM == ParamList.FIR_PHASE_WRITE).OrderBy(c => c.CrTime);
                // The newest FIR_PHASE_WRITE entry by CrTime wins. Its VALUE is split on ';' and
                // each piece parsed as ushort, so "10;20;30" gives {10, 20, 30}, while an empty
                // piece, such as one left by a trailing ';', makes ushort.Parse throw
                // FormatException. With no such entry the list is a zero-filled array of length
                // ConstArray.IntList[6].
                dm.FIR_PhaseList = firData.Any() ? firData.Last().VALUE.Split(';').Select(ushort.Parse).ToArray() : new ushort[ConstArray.IntList[6]];
            }
            // ANC/AEC里的噪声等级
            dm.AECLevelSet = InlitAECLevelSet(mdDt, listdef.ToList());
            // ANC/AEC里的噪声等级
            dm.ANCLevelSet = InlitANCLevelSet(mdDt, listdef.ToList());

            InlitFIRList(mdDt, dm);
            InlitFIRNameList(mdDt, dm);
            InlitL_FIRNameList(mdDt, dm);
            // The link-set helpers from here to InlitAI_AGC_ANC store an unevaluated query on dm
            // rather than a list. The pairing of parameters with modules is therefore recomputed
            // every time such a property is enumerated later, against the list copy passed in and
            // the mdDt rows as they are at that moment.
            InlitAECChannelSet(mdDt, listdef.ToList(), dm);
            InlitANCChannelSet(mdDt, listdef.ToList(), dm);
            InlitAFC_REF_CHN_Set(mdDt, listdef.ToList(), dm);
            InlitEcho_Reveb_ChannelSet(mdDt, listdef.ToList(), dm);
            InlitAI_AFC(mdDt, listdef.ToList(), dm);
            InlitAI_ANS_ANC(mdDt, listdef.ToList(), dm);
            InlitAI_ANS_AEC(mdDt, listdef.ToList(), dm);
            InlitAI_AEC(mdDt, listdef.ToList(), dm);
            InlitAI_AGC_AEC(mdDt, listdef.ToList(), dm);
            InlitAI_AGC_ANC(mdDt, listdef.ToList(), dm);
            // The speaker-preset, lock-flag and AMP-select dictionaries are built from separate
            // filters. Each ToDictionary throws ArgumentException if two matching parameters share
            // a key (CHN, IPORT or IFKEY respectively).
            dm.PRESET_NAME = InlitSPEAKER_PRESET_NAME(mdDt, listdef.ToList(), dm);
            dm.Preset_Lock_Flaglist = InlitSpeaker_Preset_Lock_Flag(mdDt, listdef.ToList(), dm);
            dm.ChannelAMPSellist = InlitSpeaker_ChannelAMPSel(mdDt, listdef.ToList(), dm);
            // ChannelAMPInfolist keeps one ProChanAMPInfo per IFKEY. Chanlist instead builds
            // ChanAMPInfo objects whose ValueInfo text collects gain values; Inlit_ChannelAMPInfo
            // sets the order of that concatenation.
            dm.ChannelAMPInfolist = InitChannelParamlist(dm, mdDt, listdef.ToList());
            dm.Chanlist = Inlit_ChannelAMPInfo(mdDt, listdef.ToList(), dm);
            dm.Clip = InlitClip(dm, mdDt, listdef.ToList());
            dm.ClipBp = InlitClipBp(dm, mdDt, listdef.ToList());
            dm.AutoMixIn = InlitAutoMixIn(mdDt, listdef.ToList());
            dm.AutoMixInEx = InlitAutoMixInEx(mdDt, listdef.ToList());
            dm.CameraTrackMicList = InlitCameraTrackMicSet(mdDt, listdef.ToList());
            dm.EQLockParm = InlitEQLock(mdDt);
            dm.DevBaudrate = InlitDevBaudrate(mdDt, listdef.ToList());
            // Camera-tracking channel and communication settings are read only for the two
            // DevInterface.CurrentType cases listed. For other interface types dm.cameraTrackChSet
            // and dm.CamTrack_COMM_Param keep their incoming values.
            switch (DevInterface.CurrentType)
            {
                case DevInterface.MMSCType.PRS:
                case DevInterface.MMSCType.HORUS:
                    dm.cameraTrackChSet = InlitCameraChannelSet(mdDt, listdef.ToList());
                    dm.CamTrack_COMM_Param = InlitCamTrackCommParamSet(mdDt, listdef.ToList());
                    break;
            }

            // MPA-418 Bypass
            dm.AncBypass = InlitANC_Bypass(mdDt, listdef.ToList()); // ANC bypass
            // Like InlitANC_Bypass just above, InlitReverb_Bypass and InlitEcho_Bypass return null
            // when their module is missing from mdDt. AncBypass, ReverbBypass and EchoBypass can
            // therefore be null on devices without those blocks.
            dm.ReverbBypass = InlitReverb_Bypass(mdDt, listdef.ToList()); // Reverb bypass
            dm.EchoBypass = InlitEcho_Bypass(mdDt, listdef.ToList()); // Echo bypass
            // Camera function and status settings use Single on both the module and the CAM_CTRL
            // parameter. A device lacking either module, or having it twice, throws
            // InvalidOperationException here.
            dm.CameraFunctionSet = InlitCameraFunctionSet(mdDt, listdef.ToList());

            dm.CameraStatusRead = InlitCameraStatusRead(mdDt, listdef.ToList());

            dm.AutoMixOut = InlitAutoMixOut(mdDt, listdef.ToList());

            //Echo
            dm.Echo_Set = InlitEchoSet(mdDt, listdef.ToList());
            // InlitEchoSet and InlitReverb return an object built from two nulls, not null, when
            // their module is missing, so Echo_Set and Reverb_Set are set to a non-null object
            // either way.
            dm.Reverb_Set = InlitReverb(mdDt, listdef.ToList());
            // 必要如果每一个模块中都有GAIN参数，那么可以整合到一个函数里面！如果不是，那么就分开(现在的做法)
            var devid = (DevInterface.Devid)Enum.Parse(typeof(DevInterface.Devid), dm.DevRelInfo.Current_MD.NAME.Replace("-", string.Empty));
            // Only the listed Devid cases run model-specific setup; other devices skip the switch.
            // InitlRoute's lasting effect is the route strings it adds to curDevRel.OutPort. The
            // DevMess properties set in these cases are assigned again by the unconditional calls
            // further down in this method.
            switch (devid)
            {
                case DevInterface.Devid.DSP61:
                    InitlRoute(curDevRel); // 二者关系
                    dm.RouteMode = InlitRouteMode(mdDt, listdef.ToList()); // 路由类别
                    break;
                case DevInterface.Devid.DSP65:
                    InitlRoute(curDevRel); // 二者关系
                    dm.RouteMode = InlitRouteMode(mdDt, listdef.ToList()); // 路由类别
                    dm.InSrc = InlitInSrc(mdDt, listdef.ToList()); // 输入源
                    break;
                case DevInterface.Devid.DSP460:
                    dm.InSrc = InlitInSrc(mdDt, listdef.ToList()); // 输入源
                    dm.NoiseMux = InlitNoiseMux(mdDt, listdef.ToList()); // 噪音源
                    break;
                case DevInterface.Devid.DSP462:
                    dm.InSrc = InlitInSrc(mdDt, listdef.ToList()); // 输入源
                    break;
                case DevInterface.Devid.DSP462V:
                case DevInterface.Devid.DSP464:
                case DevInterface.Devid.DSP464V:
                    dm.SpdifMd = InlitSpdifMd(mdDt, listdef.ToList()); // Spdif模式
                    dm.HiLevel = InlitHiLevel(mdDt, listdef.ToList()); // High Level模式
                    dm.AuxMd = InlitAuxMode(mdDt, listdef.ToList()); // Aux
                    dm.SrcMix = InlitSrcMix(mdDt, listdef.ToList()); // 信号混合
                    dm.INandMIX = InlitInAndMix(mdDt, listdef.ToList()); // 混音
                    dm.InSrc = InlitInSrc(mdDt, listdef.ToList()); // 模拟输入源
                    dm.OutMd = InlitOutMode(mdDt, listdef.ToList()); // 模拟输出源
                    break;
				case DevInterface.Devid.DPA6410:
					dm.SpdifMd = InlitSpdifMd(mdDt, listdef.ToList()); // Spdif模式
					dm.HiLevel = InlitHiLevel(mdDt, listdef.ToList()); // High Level模式
					dm.AuxMd = InlitAuxMode(mdDt, listdef.ToList()); // Aux
					dm.SrcMix = InlitSrcMix(mdDt, listdef.ToList()); // 信号混合
					dm.INandMIX = InlitInAndMix(mdDt, listdef.ToList()); // 混音
					dm.InSrc = InlitInSrc(mdDt, listdef.ToList()); // 模拟输入源
					dm.OutMd = InlitOutMode(mdDt, listdef.ToList()); // 模拟输出源
					break;
            }



            // Gain models are built only when at least one parameter name contains ParamList.GAIN;
            // otherwise dm.Gain and dm.GainLimit keep their incoming values. InlitGainLimit uses
            // ElementAt(0) and throws if the output limiter module or its GAIN_LIMIT parameter is
            // missing.
            var gainParam = listdef.Where(p => p.PARAM != null && p.PARAM.Contains(ParamList.GAIN)).ToList();

            if (gainParam.Count > 0)
            {
                InlitGain(dm, mdDt, listdef.ToList());
                InlitGainLimit(dm, mdDt, listdef.ToList());
            }
            // 動態增益調整 新參數
            dm.GGain = InlitGGain(mdDt, listdef.ToList(), dm);

			/******** DSP-460 Peq Start *********/
            int count = 0;
			// listdef already excludes null PARAM values, so these Contains calls get a string.
			// Devices with any PEQ parameter take the per-channel PEQ path. The others get FIR PEQ
			// data, which is null when no mdDt row ID starts with NewConstant.待优化.
			var peqParameters = listdef.Where(m=>m.PARAM.Contains(ParamList.PEQ));
			if (peqParameters.Count()>0)
			{
				InlitPeq(dm, mdDt, listdef.ToList());

			}
			else
			{
				// count receives the number of FIR PEQ entries built; the phase call below writes
				// it again when that call runs.
				dm.FirPeq = InlitFirPeq(mdDt, listdef.ToList(), ref count);
			}
            /******** DSP-460 Peq End *********/
            
			// Phase FIR-Peq Start
			var firPhaseParameters = listdef.Where(m=>m.PARAM.Contains(ParamList.FIR_PHASE_PEQ));
            // Phase FIR PEQ entries are built only when some parameter name contains
            // ParamList.FIR_PHASE_PEQ; otherwise dm.FirPhasePeq keeps its incoming value.
            if (firPhaseParameters.Count() > 0) 
            {
                dm.FirPhasePeq = InlitFirPeq_Phase(mdDt, listdef.ToList(), ref count);
            }
           // Phase FIR-Peq End

            devid = (DevInterface.Devid)Enum.Parse(typeof(DevInterface.Devid), dm.DevRelInfo.Current_MD.NAME.Replace("-", string.Empty));
            // The Devid is parsed again from the same name. The switch has only a default branch,
            // so every device that got this far runs both EQ bypass initialisers.
            switch (devid)
            {
                
                default:
                    InlitEQBp(dm, mdDt, listdef.ToList());
                    InlitChnEQBp(dm, mdDt, listdef.ToList());
                    break;
            }

            /******** DSP-460 HPF And LPF *********/
            dm.FirHpf = InlitFirHPF(mdDt, listdef.ToList());
            // FirHpf and FirLpf are null when no FIR HPF or LPF parameter with CHN equal to
            // ConstDef.Featfir has a matching value entry.
            dm.FirLpf = InlitFirLPF(mdDt, listdef.ToList());
            /******** DSP-460 HPF And LPF *********/

            // 通过的滤波器只有最底层的通道HPF
            InlitHPF(dm, mdDt, listdef.ToList());
            // Channel HPF and LPF dictionaries come from the shared INITEQ helper and are keyed by
            // each item's key, so duplicate keys make ToDictionary throw.
            InlitLPF(dm, mdDt, listdef.ToList());


            // 压限
            dm.AGC = InlitAGC(mdDt, listdef.ToList());
            // 增减
            dm.Extender = InlitExtender(mdDt, listdef.ToList());
            // 紧缩 complessor
            InlitComp(dm, mdDt, listdef.ToList()); // 参数
            // AGC bypass, extender bypass and noise-gate bypass each select parameters by name and
            // pass them through INITBYPASS, keyed by IFKEY. The noise-gate values and their bypass
            // read the same ParamList.NG selection.
            dm.AGCBp = InlitAGCBp(mdDt, listdef.ToList()); // Bypass
            dm.ExtBp = InlitExtBp(mdDt, listdef.ToList());
            // 噪音门 NG
            dm.Ng = InlitNg(mdDt, listdef.ToList()); // 参数
            dm.NgBp = InlitNgBp(mdDt, listdef.ToList()); // Bypass

            // 混合器
            dm.Mixer = InlitMixer(mdDt, listdef.ToList());

            // Mixer masks are built only for the listed interface types. The second branch reads
            // from a differently named mask module, passed as the module argument. For other
            // devices dm.MixerMask keeps its incoming value.
            if (dm.DevRelInfo.TypeVal == DAP4412.Itfc.未知1 ||
                dm.DevRelInfo.TypeVal == DAP9512.Itfc.未知1 ||
                dm.DevRelInfo.TypeVal == DAP9512.Itfc.未知2)
            {
                dm.MixerMask = InlitMixerMask(mdDt, listdef.ToList());
            }
            if (dm.DevRelInfo.TypeVal == DAP4025.Itfc.未知3)
            {
                dm.MixerMask = InlitMixerMask(mdDt, listdef.ToList(), "MIXER_GAIN_HPF");
            }

            // 通道名称
            InlitChannelNames(dm, mdDt, listdef.ToList());
            // 延迟
            InlitDelay(dm, mdDt, listdef.ToList());

            // 扩展板
            ExpandBoardHelper.InlitExpandBoard(dm);

            // 自检时候的测试扬声器阻抗 
            dm.AMPImpedance = InlitAMPImpedance(mdDt, listdef.ToList());
            // Impedance data comes in two forms: the per-IFKEY dictionary above, and the single
            // passive-control array here, which is null when that parameter is absent.
            dm.DEV_AMP_Impedances = InlitAMPImpedances(mdDt, listdef.ToList());
            // ThrdParam wraps every parameter whose name contains ParamList.ECHO as an upper or
            // lower threshold entry. InitAMPConfigparam gives each entry a fixed step and a label.
            dm.ThrdParam = InitAMPConfigparam(listdef.ToList(), dm);

            // 数字信号
            dm.DigitalSignal = InlitDigitalSignal(mdDt, listdef.ToList());
            // 输入模式
            dm.InModel = InlitInMode(mdDt, listdef.ToList());
            InitCLPR(dm);
            // 输入  XLR
            dm.XLR_In = InlitXLR_In(mdDt, listdef.ToList());
            // 输出  XLR
            dm.XLR_Out = InlitXLR_Out(mdDt, listdef.ToList());

            // 最终选择
            dm.FinalSel = InlitFinalSel(mdDt, listdef.ToList());

            // 选择
            dm.InputMode = InitAudioNoise(mdDt, listdef.ToList());

            // VU
            dm.DspVu = InlitVu(mdDt, listdef.ToList(), dm);

            // Limiter and UV
            dm.LimitUV = InlitLimiterUV(mdDt, listdef.ToList(), dm);

            // 正玄波设置
            dm.SineWave = InlitSineWave(mdDt, listdef.ToList());

            // 正玄波Dap设置
            dm.SineWave_DAP = InlitSineWave_DAP(mdDt, listdef.ToList());

            // 粉噪音设置
            dm.PinkNoise = InlitPinkNoise(mdDt, listdef.ToList());

            // 白噪音设置
            dm.WhiteNoise = InlitWhiteNoise(mdDt, listdef.ToList());

            // 路由模式
            dm.RouteMode = InlitRouteMode(mdDt, listdef.ToList());
            // 输入源
            dm.InSrc = InlitInSrc(mdDt, listdef.ToList());
            // 噪音源混合器
            dm.NoiseMux = InlitNoiseMux(mdDt, listdef.ToList());
            // Spdif模式
            dm.SpdifMd = InlitSpdifMd(mdDt, listdef.ToList());
            // High Level模式
            dm.HiLevel = InlitHiLevel(mdDt, listdef.ToList());
            //Aux
            dm.AuxMd = InlitAuxMode(mdDt, listdef.ToList());
            //信号混合
            dm.SrcMix = InlitSrcMix(mdDt, listdef.ToList());
            //混音
            dm.INandMIX = InlitInAndMix(mdDt, listdef.ToList());
            // 模拟输出源
            dm.OutMd = InlitOutMode(mdDt, listdef.ToList());

            // IO切换
            dm.InputSwitch = InitInSwitch(mdDt, listdef.ToList(), DevMess.Ch_InputSwitch);
            // The AFC and AMP input helpers below key their dictionaries by IPORT or IFKEY, so two
            // matching parameters with the same key make ToDictionary throw ArgumentException.
            // InitSignalPresence and InitSensitivity also rewrite LIMIT or OTHER_DEF on the
            // matched parameter objects, and later helpers then see the rewritten values.
            dm.AFC_SignalPresence = InitSignalPresence(mdDt, listdef.ToList());
            dm.AFC_PhantomPower = InitInputPower(mdDt, listdef.ToList());
            dm.AFC_Sensitivity = InitSensitivity(mdDt, listdef.ToList());
            dm.AMP_PriorityInput = InitPriorityInput(mdDt, listdef.ToList());
            dm.AMP_PriorityInput_Sel = InitPriorityInput_Sel(mdDt, listdef.ToList());
            dm.AMP_PriorityInput_Param = InitPriorityInput_Param(mdDt, listdef.ToList());
            dm.AMP_ChannelRequest = new ProAMPChannelRequest(mdDt, listdef.ToList());
            dm.BuzzerCancel = new ProAMPBuzzerCancel(mdDt, listdef.ToList());
            dm.DANTE_Link = new ProAMPDANTELink(mdDt, listdef.ToList());

            dm.ORNet_Mode = new ProORNET_Mode(mdDt, listdef.ToList());

            // Main gain and the input-mode object both use ElementAt(0) on their module query, so
            // a device missing those modules throws ArgumentOutOfRangeException here.
            dm.Amp_Main_Gain = InlitMainGain(mdDt, listdef.ToList());
            dm.InputMode_460 = InlitInputMode(mdDt, listdef.ToList());
            dm.FeedBackLevelList = InitFeedBackLevel(mdDt, listdef.ToList());
            dm.FeedBackSwitchlist = InitFeedBack(mdDt, listdef.ToList());
            // IO切换
            dm.IOSwitch = InitInSwitch(mdDt, listdef.ToList(), DevMess.Ch_IOSwitch);
            // REM OUT
            dm.RemOut = InitREMOUT(mdDt, listdef.ToList());
            // SignalMixer
            dm.SignalMixerSource = InlitNoiseSource(mdDt, listdef.ToList());
            // WorkMode
            var modeList = InlitWorkMode(mdDt, listdef.ToList());
            // WorkMode is null when the device has no work-mode module, and InlitWorkModeJob then
            // returns null too. When the module exists, the job module must also exist exactly
            // once or Single throws.
            dm.WorkMode = modeList;
            dm.WorkModeJob = InlitWorkModeJob(modeList, mdDt, listdef.ToList());//最终应用的模型
            // DPA-6400 NoiseSwitch
            dm.NoiseSwitch = InlitNoiseSwitc(mdDt, listdef.ToList());
            // GPIO
            dm.Gpio = InitGPIO(mdDt, listdef.ToList());

            //预设锁定参数
            dm.PresetLockParam = InitPresetLockParam(mdDt, listdef.ToList());
            //Deq
            InlitDeq(dm, mdDt, listdef.ToList());

            // The DEQ section-control dictionary holds every parameter whose name contains
            // ParamList._29, keyed by IFKEY.
            dm.Deq_Section_Ctrl = InlitDeq_Section_Ctrl(mdDt, listdef.ToList());

            #region 需要放到最后调用

            // 虚拟通道名称,放到最后为了确定哪个指标的存在
            dm.VirtualChannels = InlitVirtualChannels(listdef.ToList(), dm.VChannelsModule);
            // 混合模式的处理
            dm.VirtualMixerChannels = InlitVirtualChannels(listdef.ToList(), dm.VMixerChannelsModule);
            // Channel functions are generated only after every earlier helper has filled dm.
            // InitTotalChannelFunction must run before InitChannelFunctionList, because the latter
            // reads dm.AllChannelFunctions to decide how channel keys are matched.
            ChannelFunctionHelper.GenerateChannelFunction(dm);
            dm.AllChannelFunctions = InitTotalChannelFunction(dm, dm.DevRelInfo, "");//获得部分指标通道 如果下次有别的方法获得从这里修改
            // chan is passed as empty text here; InitChannelFunctionList replaces empty or
            // whitespace chan with the ICH of the first related device.
            dm.ChannelFunctionList = InitChannelFunctionList(dm, dm.DevRelInfo, "");
            #endregion

            //设备名称，厂家名称
            InlitDevName(dm, listdef.ToList());
            // Device and factory names are read last. Each takes the VALUE of the first matching
            // device-info parameter, or empty text when none matches.
            InlitFactoryName(dm, listdef.ToList());
            // The returned object is the dm passed in, unless the port branch near the top
            // replaced it with the result of GetPortMess.
            return dm;
        }

        /// <summary>
        /// 得到模块接口定义模块指标值
        /// </summary>
        /// <param name="curDevRel">设备相关接口</param>
        /// <param name="dm">设备对象</param>
        /// <returns>DevMess</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DevMess InlitDevMess(List<ModIndexModel> mdDt, DevRelatedInfo curDevRel, DevInterface itfc)
        {
            // Same flattening as the other overload: only rows with a MODULE and parameters with a
            // PARAM are kept.
            var listdef = from x in mdDt
                          where x.MODULE != null
                          from d in x.PARAM_VALUE
                          where d.PARAM != null
                          select d;
            // This overload builds a fresh DevMess straight from the flattened list and leaves
            // field matching to the interface's matchParam. None of the helpers used by the other
            // overload run here.
            var dm = new DevMess(listdef.ToList());
            itfc.matchParam(curDevRel, dm);
            return dm;
        }


        /// <summary>
        /// 得到 放大器输出类模式
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProAMPOutMode> InitAMPOutModeList(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Picks AMP output-mode parameters in three ways: PARAM exactly equal to "." plus
            // AMP_OUT_MODE, PARAM containing ".AMP_OUT_MODE.CH" (per-channel entries), or PARAM
            // containing "." plus SMIX_MONO. An exact ".MIX_MONO" is excluded, and mdDt is not
            // consulted.
            var param=from x in listdef
                where (x.PARAM=='.'+ ConstArray.AMP_OUT_MODE || x.PARAM.Contains(".AMP_OUT_MODE.CH" ) || x.PARAM.Contains("."+ConstArray.SMIX_MONO)) &&
                      x.PARAM != ".MIX_MONO"
                select x;
            // One ProAMPOutMode per IFKEY. Two matching parameters with the same IFKEY make
            // ToDictionary throw ArgumentException, and a null IFKEY throws ArgumentNullException.
            return param.ToDictionary(item=>item.IFKEY,item=>new ProAMPOutMode(item));
        }
        /// <summary>
        /// 得到 初始化Fir参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitFirParam(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef,
            Dictionary<string,uint []> SpecialFirChunkCount)
        {
  
        }
        /// <summary>
        /// 得到 噪聲等級
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProAEC_Level_Set InlitANCLevelSet(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.AEC_Level_Set_Module
                      select x;
            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.AEC_Level_Set_Module
                      select x;
            var param = from x in def
                        where x.PARAM != null && x.PARAM == ParamList.INITIAL_NOISE_LEVEL
                        select x;
            // Single throws InvalidOperationException when the module row or its
            // INITIAL_NOISE_LEVEL parameter is missing or appears more than once.
            ProAEC_Level_Set a = new ProAEC_Level_Set(mod.Single(), param.Single());
            return a;
        }
        /// <summary>
        /// 得到 噪聲等級
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProAEC_Level_Set InlitAECLevelSet(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.AEC_Level_Set_Module
                      select x;
            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.AEC_Level_Set_Module
                      select x;
            var param = from x in def
                        where x.PARAM != null && x.PARAM == ParamList.INITIAL_NOISE_LEVEL
                        select x;
            // Every device passing through InlitDevMess needs exactly one matching module row and
            // one INITIAL_NOISE_LEVEL parameter, or Single throws InvalidOperationException here.
            ProAEC_Level_Set a = new ProAEC_Level_Set(mod.Single(), param.Single());
            return a;
        }

        /// <summary>
        /// 得到FIR整形后的Fir值，并且生成FIR列表
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitFIRList(List<ModIndexModel> mdDt, DevMess dm)
        {
		 
        }
        /// <summary>
        /// 得到FIR名称的整形Fir值，生成FIR名称列表
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitFIRNameList(List<ModIndexModel> mdDt, DevMess dm)
        {
        }
        /// <summary>
        /// 得到L_FIR名称的整形Fir值，生成L_FIR名称列表
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitL_FIRNameList(List<ModIndexModel> mdDt, DevMess dm)
        {
        }
        /// <summary>
        /// 得到AEC2的通道
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitAECChannelSet(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // Selects AEC reference-channel settings by IFKEY, not PARAM: both ParamList.SET and
            // ParamList.AEC_REFCHN must appear in the key. IFKEY is not null-checked, so any
            // parameter in listdef with a null IFKEY throws NullReferenceException when the query
            // runs.
            var p = from d in listdef
                    where d.IFKEY.Contains(ParamList.SET) && d.IFKEY.Contains(ParamList.AEC_REFCHN)
                    select d;
            // Pairs each selected parameter with every module row of the same name whose name also
            // contains ParamList.AEC. A module name repeated in mdDt yields one pair per row.
            var s = from param in p
                    from mod in mdDt
                    where mod.MODULE == param.MODULE && mod.MODULE.Contains(ParamList.AEC)
                    select new AECChannelSetModel() { Mod = mod, Param = param };
            // The query is stored unevaluated, so it runs again each time AEC_ChannelSet is
            // enumerated.
            dm.AEC_ChannelSet = s;
        }
        /// <summary>
        /// 得到ANC的通道
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitANCChannelSet(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // Same pattern as the AEC set, but matched on PARAM; listdef has no null PARAM, so
            // Contains always gets a string here.
            var p = from d in listdef
                    where d.PARAM.Contains(ParamList.SET) && d.PARAM.Contains(ParamList.ANC_REFCHN)
                    select d;
            var s = from param in p
                    from mod in mdDt
                    where mod.MODULE == param.MODULE && mod.MODULE.Contains(ParamList.ANC)
                    select new AECChannelSetModel() { Mod = mod, Param = param };
            dm.ANC_ChannelSet = s;
        }

        /// <summary>
        /// 得到模块为AFC…REF通道的模块
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitAFC_REF_CHN_Set(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // AFC reference channels are found through the included-parameter fields: INCPARAM
            // must contain ParamList.REF_CHN. The paired module is the one named by INCMODULE, not
            // the parameter's own MODULE.
            var p = from d in listdef
                    where d.INCPARAM != null && d.INCPARAM.Contains(ParamList.REF_CHN)
                    select d;
            var s = from param in p
                    from mod in mdDt
                    where mod.MODULE == param.INCMODULE
                    select new AECChannelSetModel() { Mod = mod, Param = param };
            dm.AFC_ChannelSet = s;
        }
        /// <summary>
        /// 得到Echo&&Reverb通道
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitEcho_Reveb_ChannelSet(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // Only parameters from the five listed effect modules qualify, and their IFKEY must
            // hold both ParamList.EchoInref and ParamList.REF_CHN. The list is materialised so the
            // Any test below can scan it for every row.
            var param = listdef.Where(d => d.IFKEY.Contains(ParamList.EchoInref) && d.IFKEY.Contains(ParamList.REF_CHN)
                                           && (d.MODULE == ConstArray.FX1 ||
                                               d.MODULE == ConstArray.HALL ||
                                               d.MODULE == ConstArray.ROOM ||
                                               d.MODULE == ConstArray.DELAY_EFFECT ||
                                               d.MODULE == ConstArray.STUDIO)).ToList();
            // Keeps the module rows that have at least one selected parameter. The stored query
            // then pairs each such row with every selected parameter of the same module name.
            var mod = mdDt.Where(m => param.Any(d => d.MODULE == m.MODULE));
            dm.Echo_Reveb_ChannelSet = from m in mod from p in param where m.MODULE == p.MODULE select new AECChannelSetModel() { Mod = m, Param = p }; ;
        }
        /// <summary>
        /// 得到模块为AFC…AEC…AEC信号在线
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitAI_AFC(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // AFC signal presence is matched on INCPARAM and paired through INCMODULE, like the
            // AFC reference channels. The ANS and AEC variants below match on PARAM and pair
            // through MODULE instead.
            var p = from d in listdef
                    where d.INCPARAM != null && d.INCPARAM.Contains(ParamList.SignalPresenceAFC)
                    select d;
            var s = from param in p
                    from mod in mdDt
                    where mod.MODULE == param.INCMODULE
                    select new AECChannelSetModel() { Mod = mod, Param = param };
            dm.Out_Signal_AFC = s;
        }
        /// <summary>
        /// 得到模块为AFC…ANC…ANC信号在线
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitAI_ANS_ANC(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            var p = from d in listdef
                    where d.PARAM != null && d.PARAM.Contains(ParamList.SignalPresenceANC)
                    select d;
            var s = from param in p
                    from mod in mdDt
                    where mod.MODULE == param.MODULE
                    select new AECChannelSetModel() { Mod = mod, Param = param };
            dm.Out_Signal_ANC = s;
        }

        /// <summary>
        /// 得到模块为AFC…AEC…ANS信号在线
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitAI_ANS_AEC(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            var p = from d in listdef
                    where d.PARAM != null && d.PARAM.Contains(ParamList.SignalPresenceAEC)
                    select d;
            var s = from param in p
                    from mod in mdDt
                    where mod.MODULE == param.MODULE
                    select new AECChannelSetModel() { Mod = mod, Param = param };
            dm.Out_Signal_AEC = s;
        }
        /// <summary>
        /// 得到模块为AFC…AEC信号在线
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitAI_AEC(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // AI_AEC looks for the AECK_REF_CHN parameter name and pairs it through the
            // parameter's own MODULE.
            var p = from d in listdef
                    where d.PARAM != null && d.PARAM.Contains(ParamList.AECK_REF_CHN)
                    select d;
            var s = from param in p
                    from mod in mdDt
                    where mod.MODULE == param.MODULE
                    select new AECChannelSetModel() { Mod = mod, Param = param };
            dm.AI_AEC = s;
        }

        /// <summary>
        /// 得到模块为AGC…AEC信号在线
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitAI_AGC_AEC(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // The two AGC sets differ only in the INCPARAM marker they look for, ParamList._00
            // here and ParamList._11 below. Both pair through INCMODULE.
            var p = from d in listdef
                    where d.INCPARAM != null && d.INCPARAM.Contains(ParamList._00)
                    select d;
            var s = from param in p
                    from mod in mdDt
                    where mod.MODULE == param.INCMODULE
                    select new AECChannelSetModel() { Mod = mod, Param = param };
            dm.AI_AGC_AEC = s;
        }

        /// <summary>
        /// 得到模块为AGC…ANC信号在线
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <param name="dm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitAI_AGC_ANC(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            var p = from d in listdef
                    where d.INCPARAM != null && d.INCPARAM.Contains(ParamList._11)
                    select d;
            var s = from param in p
                    from mod in mdDt
                    where mod.MODULE == param.INCMODULE
                    select new AECChannelSetModel() { Mod = mod, Param = param };
            dm.AI_AGC_ANC = s;
        }

        /// <summary>
        /// 得到音箱预置箱子
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProSPEAKER_PRESET_NAME> InlitSPEAKER_PRESET_NAME(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // Preset names match either PRESET_NAME or SPEAKER_PRESET_NAME. Entries with a null
            // CHN are dropped before keying by CHN, and two entries sharing a CHN make
            // ToDictionary throw ArgumentException.
            var param = from x in listdef
                        where x.PARAM != null && (x.PARAM.Contains(ParamList.PRESET_NAME) || x.PARAM.Contains(ParamList.SPEAKER_PRESET_NAME))
                        select x;
            return param.Where(p=>p.CHN != null).ToDictionary(item => item.CHN, item => new ProSPEAKER_PRESET_NAME(item));
        }
        /// <summary>
        /// 音箱预置锁定
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProSpeaker_Preset_Lock_Flag> InlitSpeaker_Preset_Lock_Flag(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            var param = from x in listdef
                        where x.PARAM != null && x.PARAM.Contains(ParamList.LOCK_FLAG_1)
                        select x;
            // Keyed by IPORT: a null IPORT throws ArgumentNullException and a repeated one throws
            // ArgumentException.
            return param.ToDictionary(item => item.IPORT, item => new ProSpeaker_Preset_Lock_Flag(item));
        }
        /// <summary>
        /// 得到通道功放增益
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProChannelAMPSel> InlitSpeaker_ChannelAMPSel(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            var param = from x in listdef
                        where x.PARAM != null && x.PARAM.Contains(ParamList.CH_AMP_SEL)
                        select x;
            return param.ToDictionary(item => item.IFKEY, item => new ProChannelAMPSel(item));
        }

        /// <summary>
        /// 得到AMP通道植入
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string,ProChanAMPInfo> InitChannelParamlist(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Keeps only parameters with a non-null ORD whose PARAM begins with one of the listed
            // CH1 AMP prefixes (select, gain, info, private gain, limit flag, virtual limit,
            // voltage, power, THD, peak limiter, control), keyed by IFKEY.
            var all =  listdef.Where(p => p.ORD != null && (p.PARAM.StartsWith(ParamList.CH1_AMP_SEL) || p.PARAM.StartsWith(ParamList.CH1_AMP_GAIN)
                                                                      ||p.PARAM.StartsWith(ParamList.CH1_AMP_INFO) || p.PARAM.StartsWith(ParamList.CH1_AMP_PRIVATE_GAIN)
                                                                      || p.PARAM.StartsWith(ParamList.CH1_AMP_LIMIT_FLAG) || p.PARAM.StartsWith(ParamList.CH1_AMP_VIRTUAL_LIMIT_VAL)
                                                                      || p.PARAM.StartsWith(ParamList.CH1_AMP_VOLTAGE) || p.PARAM.StartsWith(ParamList.CH1_AMP_POWER)
                                                                      || p.PARAM.StartsWith(ParamList.CH1_AMP_THD) || p.PARAM.StartsWith(ParamList.CH1_AMP_PEAK_LIMITER)
                                                                      || p.PARAM.StartsWith(ParamList.CH1_AMP_CTRL))).ToDictionary(item=>item.IFKEY,item => new ProChanAMPInfo(item));
            return all;
        }
        /// <summary>
        /// 得到通道功率,增益
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<DevOperat.ChanAMPInfo> Inlit_ChannelAMPInfo(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // Builds one ChanAMPInfo per info parameter, then appends gain values to their
            // ValueInfo text in two passes. First every LINK gain goes onto every channel; then
            // each channel gain goes onto the channel with the same CHN.
            List<DevOperat.ChanAMPInfo> AMPInfos=new List<DevOperat.ChanAMPInfo>();
            var param = from x in listdef
                where x.PARAM != null && (x.PARAM.Contains("CH1.AMP.INFO") || x.PARAM.Contains("CH1.AMP.GAIN"))
                select x;
            // Info entries need a CHN containing "CH". CHN is not null-checked, so an info
            // parameter with a null CHN throws NullReferenceException.
            var AMPInfo = from x in param
                          where x.PARAM != null && x.PARAM.Contains("CH1.AMP.INFO")&& x.CHN.Contains("CH")
                select x;
            foreach (var item in AMPInfo)
            {
                DevOperat.ChanAMPInfo chn = new DevOperat.ChanAMPInfo(item);
                AMPInfos.Add(chn);
            }
           
            var AMPGain = from x in param
                          where x.PARAM != null && x.PARAM.Contains("CH1.AMP.GAIN")
                          select x;
            // LINK gains apply to all channels. Example: with infos for CH1 and CH2, a LINK gain
            // "L" and a CH1 gain "G", CH1 gets "L" and then "G" appended, and CH2 gets only "L".
            var letter = from x in AMPGain
                         where x.CHN.Contains("LINK")
                         select x;
            foreach (var pare in letter)
            {
                foreach (var item in AMPInfos)
                {
                    item.ValueInfo += pare.VALUE;
                }
            }
            // Channel gains are matched to infos by exact CHN equality. A gain whose CHN has no
            // info entry is ignored, and several infos with the same CHN all receive it.
            var no = from x in AMPGain
                     where x.CHN.Contains("CH")
                     select x;
            foreach (var pare in no)
            {
                var temp = from item in AMPInfos
                           where item.CHN == pare.CHN
                           select item;
                foreach (var item in temp)
                {
                    item.ValueInfo += pare.VALUE;
                }
            }
            return AMPInfos;
        }
     
        /// <summary>
        /// 得到自动混音器输入设置
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string,ProAutoMix_In_Set> InlitAutoMixIn(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // An auto-mix input parameter must contain one of IN_SET1 to IN_SET4 and also
            // ParamList.SET. Each such parameter is paired with every module row of the same name.
            var a = from x in listdef
                    where (x.PARAM.Contains(ParamList.IN_SET1) ||
                           x.PARAM.Contains(ParamList.IN_SET2) ||
                           x.PARAM.Contains(ParamList.IN_SET3) ||
                           x.PARAM.Contains(ParamList.IN_SET4)) &&
                          x.PARAM.Contains(ParamList.SET)
                    select x;
            var b = from x in a
                    from d in mdDt
                    where x.MODULE == d.MODULE
                    select new ProAutoMix_In_Set(d, x);

            // Keyed by the parameter's IPORT. The same parameter paired with two rows of one name,
            // or two inputs on one port, throws ArgumentException.
            return b.ToDictionary(item=>item.Param.IPORT,item=>item);
        }

        /// <summary>
        /// 得到自动混音器输入设置
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProAutoMix_In_Set_Ex> InlitAutoMixInEx(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var a = from x in listdef
                    where (x.PARAM.Contains(ParamList.AUTO_MIX_SEL_MIX_SET)) && x.PARAM.Contains(ParamList.SET)
                    select x;
            var b = from x in a
                    from d in mdDt
                    where x.MODULE == d.MODULE
                    select new ProAutoMix_In_Set_Ex(d, x);

            return b.ToDictionary(item => item.Param.IPORT, item => item);
        }

        /// <summary>
        /// 得到摄像头通道相关设置
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProCameraTrackMicSet> InlitCameraTrackMicSet(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Camera-tracking mic settings need both ParamList.ENABLE and ParamList.MIC in PARAM
            // and are keyed by IPORT, with the same duplicate-key rule as the auto-mix inputs.
            var a = from x in listdef
                    where (x.PARAM.Contains(ParamList.ENABLE)) && x.PARAM.Contains(ParamList.MIC)
                    select x;
            var b = from x in a
                    from d in mdDt
                    where x.MODULE == d.MODULE
                    select new ProCameraTrackMicSet(d, x);

            return b.ToDictionary(item => item.Param.IPORT, item => item);
        }
        /// <summary>
        /// Reads EQ lock parameters straight from mdDt instead of listdef, so rows with a null
        /// MODULE are included, and a parameter with a null PARAM throws NullReferenceException at
        /// Contains. Each lock parameter is paired with every row of its MODULE and keyed by PARAM,
        /// so two lock parameters with the same PARAM text throw ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProEQLock> InlitEQLock(List<ModIndexModel> mdDt)
        {
            var a = from x in mdDt from p in x.PARAM_VALUE where p.PARAM.Contains(ParamList.EQ_LOCK) select p;
            var b = from x in a
                    from d in mdDt
                    where x.MODULE == d.MODULE
                    select new ProEQLock(d, x);
            return b.ToDictionary(item => item.Param.PARAM, item => item);
        }

        /// <summary>
        /// 得到终端设备连接通讯波特率
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProDevBaudrate> InlitDevBaudrate(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var param = from x in listdef
                        where x.PARAM != null && x.PARAM.Contains(ParamList.DEV_BAUDRATE)
                        select x;
            return param.ToDictionary(item=>item.IFKEY,item => new ProDevBaudrate(item));
        }

        /// <summary>
        /// 得到摄像通道相关设置
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProCameraChannelSet> InlitCameraChannelSet(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var param = from x in listdef
                        where x.PARAM != null && x.PARAM.Contains(ParamList.CHN_SAN_SELECTED)
                        select x;
            return param.ToDictionary(item=>item.IFKEY,item => new ProCameraChannelSet(item));
        }
        /// <summary>
        /// Builds the camera-tracking communication settings from the module and its ID parameter.
        /// Both use Single, so a missing or repeated module or ID parameter throws
        /// InvalidOperationException. InlitDevMess calls this only for the two interface types in
        /// its switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProCamTrackCommParamSet InlitCamTrackCommParamSet(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.CamTrackCommParamSetModule
                      select x;
            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.CamTrackCommParamSetModule
                      select x;
            var param = from x in def
                        where x.PARAM == ParamList.ID
                        select x;
            ProCamTrackCommParamSet a = new ProCamTrackCommParamSet(mod.Single(), param.Single());
            return a;
        }

        /// <summary>
        /// 得到Echo设置
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProEcho_Set InlitEchoSet(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Echo settings fall back to an object built from two nulls when the device has no
            // echo parameter module, so callers get a non-null ProEcho_Set either way. When the
            // module exists, exactly one row and one ECHO_TIME parameter must exist or Single
            // throws.
            if (mdDt.All(m => m.MODULE != VoiceControlSystem.Echo_param_Module))
            {
                return new ProEcho_Set(null, null);
            }
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.Echo_param_Module
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.Echo_param_Module
                      select x;
            var param = from x in def
                        where x.PARAM == ParamList.ECHO_TIME
                        select x;

            ProEcho_Set a = new ProEcho_Set(mod.Single(), param.Single());
            return a;
        }

        /// <summary>
        /// 得到Reverb设置
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProReverb_Set InlitReverb(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Same fallback pattern as InlitEchoSet, using the reverb module and REVERB_TYPE.
            if (mdDt.All(m => m.MODULE != VoiceControlSystem.Reverb_param_Module))
            {
                return new ProReverb_Set(null, null);
            }
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.Reverb_param_Module
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.Reverb_param_Module
                      select x;
            var param = from x in def
                        where x.PARAM == ParamList.REVERB_TYPE
                        select x;

            ProReverb_Set a = new ProReverb_Set(mod.Single(), param.Single());
            return a;
        }

        /// <summary>
        /// 得到ANC的旁通
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProBypass InlitANC_Bypass(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Unlike echo and reverb settings, a missing bypass module gives null rather than an
            // empty object.
            if (mdDt.All(m => m.MODULE != VoiceControlSystem.ANC_bypass_Module))
            {
                return null;
            }
            var mod = (from x in mdDt
                      where x.MODULE == VoiceControlSystem.ANC_bypass_Module
                      select x).Single();

            // Single here requires the module to own exactly one parameter in listdef; a bypass
            // module with two or more parameters throws InvalidOperationException.
            var def = (from x in listdef
                      where x.MODULE == VoiceControlSystem.ANC_bypass_Module
                      select x).Single();
            // Writing "1" changes the ParamModel object itself. That object is shared with mdDt
            // and with every other list built from listdef, so later reads of this parameter see
            // "1" whatever value the device sent.
            def.VALUE = "1";
            // The BYPASS parameter is looked up by exact name in the module's own PARAM_VALUE
            // list; ProBypass then receives the module, that parameter and the forced value.
            var param = from d in mod.PARAM_VALUE
                        where d.PARAM == ParamList.BYPASS
                        select d;

            ProBypass a = new ProBypass(mod, param.Single(), def.VALUE);
            return a;
        }
        /// <summary>
        /// 得到Reverb的旁通
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProBypass InlitReverb_Bypass(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Reverb and echo bypass use the two-argument ProBypass and take their BYPASS
            // parameter from listdef instead of the module row. Both Single calls throw when the
            // module or the parameter is missing or repeated.
            if (mdDt.All(m => m.MODULE != VoiceControlSystem.Reverb_bypass_Module))
            {
                return null;
            }
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.Reverb_bypass_Module
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.Reverb_bypass_Module
                      select x;
            var param = from x in def
                        where x.PARAM == ParamList.BYPASS
                        select x;

            ProBypass a = new ProBypass(mod.Single(), param.Single());
            return a;
        }
        /// <summary>
        /// 得到Echo的旁通
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProBypass InlitEcho_Bypass(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            if (mdDt.All(m => m.MODULE != VoiceControlSystem.Echo_bypass_Module))
            {
                return null;
            }
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.Echo_bypass_Module
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.Echo_bypass_Module
                      select x;
            var param = from x in def
                        where x.PARAM == ParamList.BYPASS
                        select x;

            ProBypass a = new ProBypass(mod.Single(), param.Single());
            return a;
        }


        /// <summary>
        /// 得到摄像功能设置
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProCameraFunctionSet InlitCameraFunctionSet(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Camera function and camera status objects are built the same way: the single module
            // row plus its single CAM_CTRL parameter.
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.Camera_CameraFunctionSet_Module
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.Camera_CameraFunctionSet_Module
                      select x;
            var param = from x in def
                        where x.PARAM == ParamList.CAM_CTRL
                        select x;

            ProCameraFunctionSet a = new ProCameraFunctionSet(mod.Single(), param.Single());
            return a;
        }
        /// <summary>
        /// 得到摄像头状态设置
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProCameraStatusRead InlitCameraStatusRead(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.Camera_CameraStatusRead_Module
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.Camera_CameraStatusRead_Module
                      select x;
            var param = from x in def
                        where x.PARAM == ParamList.CAM_CTRL
                        select x;

            ProCameraStatusRead a = new ProCameraStatusRead(mod.Single(), param.Single());
            return a;
        }
        /// <summary>
        /// 得到自动混音器输出设置
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProAutoMix_Out_Set InlitAutoMixOut(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.Camera_CameraStatusRead_Module
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.Camera_CameraStatusRead_Module
                      select x;
            var param = from x in def
                        where x.PARAM == ParamList.CAM_CTRL
                        select x;

            ProAutoMix_Out_Set a = new ProAutoMix_Out_Set(mod.Single(), param.Single());
            return a;
        }

        /// <summary>
        /// 设置路由
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitlRoute(DevRelatedInfo devRel)
        {

            // Adds one routing string per related device to devRel.OutPort. Each string comes from
            // the ConstDef.RoutingInit format, filled with the child TYPE, the target device ID, a
            // channel name, the relation ID and a channel number.
            foreach (var item in devRel.Related)
            {
                var type = item.Child.TYPE;
                var inPort = item.RelationPort.ODEV_PORT;
                // ch is the channel number and chn the full channel name that Util derives from
                // the other device's port name.
                var ch = Util.Util.GetLoopholeByName(inPort);
                var chn = Util.Util.GetLoopholeAllName(inPort);
                // When the relation carries its own ICH and it differs from the port's channel,
                // the channel name comes from the route definition XML instead. That is the Name
                // attribute of the Device node whose ICH attribute equals item.ICH, or
                // Resources.unknown when the node lacks that attribute. If no node matches, chn
                // keeps the name derived from the port.
                if (item.ICH != null && ch != item.ICH)
                {
                    var chnode = GlobalVariants.DevRouteDef.SelectSingleNode("//Device[@ICH='" + item.ICH + "']") as XmlElement;
                    if (chnode != null)
                        chn = chnode.Attributes[ConstDef.Name] == null
                            ? Resources.unknown
                            : chnode.Attributes[ConstDef.Name].Value;
                }
                // The format's last argument is item.ICH when it is set and differs from ch;
                // otherwise it is ch.
                string route;
                if (item.ICH != null && ch != item.ICH)
                {
                    route = String.Format(ConstDef.RoutingInit, type, item.TargetDev.ID, chn, item.ID, item.ICH);
                }
                else
                {
                    route = String.Format(ConstDef.RoutingInit, type, item.TargetDev.ID, chn, item.ID, ch);
                }
                // A relation without ICH never adds a route.
                if (item.ICH == null)
                {
                    // 如果未知，进入就跳出
                    continue;
                }
                // ICH "0" together with a port channel equal to ConstDef.UNUSED also adds nothing.
                // Int32.Parse throws FormatException for an ICH that is not an integer.
                if (Int32.Parse(item.ICH) == 0 && ch == ConstDef.UNUSED)
                {
                    continue;
                }
                // The duplicate check works by substring: an existing OutPort entry that contains
                // the new route anywhere in its text blocks the add, not only an equal entry.
                var check = devRel.OutPort.Any(key => key.Contains(route));
                if (!check)
                {
                    devRel.OutPort.Add(route);
                }
            }
        }

        /// <summary>
        /// 争渡Gain的默认参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitGain(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Gain parameters include plain, fader and talk gains but exclude the exact
            // AMP_GAIN_SELECT and AMP_GAIN names. The two result queries below split them by
            // DATATYPE.
            var gainParams =
                from x in listdef
                where (x.PARAM.Contains(ParamList.GAIN) ||
                       x.PARAM.Contains(ParamList.FDR_GAIN) ||
                       x.PARAM.Contains(ParamList.TALK_GAIN))
                     && x.PARAM != ParamList.AMP_GAIN_SELECT
                     && x.PARAM != ParamList.AMP_GAIN
                select x;

            // Fractional gains take Start, End and Steps from GainConsts. The three let clauses
            // still run for each item, so LIMIT must hold at least four comma-separated fields
            // whose second, third and fourth parts are at least 7, 5 and 7 characters long.
            // Otherwise the query throws when ToList runs it.
            var result1 = from itm in gainParams
                          where itm.DATATYPE.Contains(ConstDef.Frac16) || itm.DATATYPE.Contains(ConstDef.DFrac16)
                          let sVal = itm.LIMIT.Split(',')[1].Substring(7)
                          let eVal = itm.LIMIT.Split(',')[2].Substring(5)
                          let steps = itm.LIMIT.Split(',')[3].Substring(7)
                          select
                              new GainModel
                              {
                                  Def = itm,
                                  Start = GainConsts.Get_Value_Start,
                                  End = GainConsts.Get_Value_End,
                                  Steps = GainConsts.Get_Value_Steps
                              };
            // The ASCII flag definition, if any. Its VALUE becomes the Start text for gains whose
            // included-parameter value is "1".
            var ascii = listdef.FirstOrDefault(m => m.PARAM == ParamList.Ascii);
            // Integer, float and string gains get their Start text in this order. If the INCMODULE
            // row exists, its entry whose CHN equals this gain's IFKEY has VALUE "1", and an ASCII
            // definition exists, Start is that definition's VALUE. With no such row, Start is the
            // gain's own LIMIT. Otherwise it is TransList at that VALUE, e.g. VALUE "3" gives
            // TransList["3"]. SingleOrDefault throws if INCMODULE names two rows; ElementAt(0)
            // throws if no entry matches the IFKEY.
            var result2 = from itm in gainParams
                          where itm.DATATYPE.Contains(ConstDef.Uint8) || itm.DATATYPE.Contains(ConstDef.Int8)
                                || itm.DATATYPE.Contains(ConstDef.Uint16) || itm.DATATYPE.Contains(ConstDef.Int16)
                                || itm.DATATYPE.Contains(ConstDef.Int32) || itm.DATATYPE.Contains(ConstDef.Uint32)
                                || itm.DATATYPE.Contains(ConstDef.Single) || itm.DATATYPE.Contains(ConstDef.String)
                                || itm.DATATYPE.Contains(ConstDef.Float)
                          let hasIncParam = mdDt.SingleOrDefault(m => m.MODULE == itm.INCMODULE) != null
                          let matchs = !hasIncParam ? null : from m in mdDt where m.MODULE == itm.INCMODULE from d in m.PARAM_VALUE where d.CHN == itm.IFKEY select d
                          let skey = hasIncParam ? matchs.ElementAt(0).VALUE : string.Empty
                          select new GainModel { Def = itm, Start = skey == "1" && ascii != null ? ascii.VALUE : (!hasIncParam ? itm.LIMIT : TransList[skey]) };
            // Materialising here runs both queries: fractional gains come first in dm.Gain,
            // followed by the other types. A DATATYPE matching both groups would appear twice.
            var result = result1.ToList();
            result.AddRange(result2.ToList());
            dm.Gain = result.ToList();
        }

        /// <summary>
        /// 增益极限
        /// </summary>
        /// <param name="dm"></param>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitGainLimit(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            dm.GainLimit = InlitG_GainLimit(mdDt, listdef);
        }

        /// <summary>
        /// 增益极限
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProGainLimit InlitG_GainLimit(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var mod =
                from x in mdDt
                where x.MODULE == ConstArray.OUTALIMIT
                select x;
            var def =
                from x in listdef
                where x.MODULE == ConstArray.OUTALIMIT
                      && x.PARAM != null && x.PARAM.Contains(ParamList.GAIN_LIMIT)
                select x;

            // ElementAt(0) takes the first output-limiter row and the first GAIN_LIMIT parameter;
            // either being absent throws ArgumentOutOfRangeException.
            ProGainLimit a = new ProGainLimit(mod.ElementAt(0), def.ElementAt(0));
            return a;
        }

        /// <summary>
        /// 动态增益调整
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProGain InlitGGain(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess devMess)
        {
            // Dynamic gain reads the G_Gain module. Its gain definitions are converted lazily
            // below and are materialised only when the module exists.
            var m = from x in mdDt
                    where x.MODULE != null
                    where x.MODULE == VoiceControlSystem.G_GainModule
                    select x;

            var def = from x in listdef
                      where x.MODULE != null
                      where x.MODULE == VoiceControlSystem.G_GainModule
                      where x.PARAM.Contains(ParamList.GAIN)
                      select x;
            var ascii = listdef.FirstOrDefault(x => x.PARAM == ParamList.Ascii);
            var hasAscii = ascii != null && ascii.VALUE == "1" &&
                           (devMess.DevRelInfo.Current_MD.SPECIFIC_ITEM == "5" ||
                           devMess.DevRelInfo.Current_MD.SPECIFIC_ITEM == "4" ||
                           devMess.DevRelInfo.Current_MD.SPECIFIC_ITEM == "6");
            // Same Start rules as InlitGain's integer branch, except that the included module
            // counts as present whenever INCMODULE is non-null. ElementAt(0) then throws if no row
            // of that module has an entry whose CHN equals this gain's IFKEY.
            var gains = def.Select(x =>
            {
                var hasIncParam = x.INCMODULE != null;
                var matchs = !hasIncParam ? null
                    : from p in mdDt
                      where p.MODULE == x.INCMODULE
                      from d in p.PARAM_VALUE
                      where d.CHN == x.IFKEY
                      select d;
                var skey = hasIncParam ? matchs.ElementAt(0).VALUE : string.Empty;
                return new GainModel { Def = x, Start = skey == "1" && ascii != null ? ascii.VALUE : (!hasIncParam ? x.LIMIT : TransList[skey]) };
            });

            if (m.Any())
            {
				// The module index comes from TransList under the key "<G_Gain
				// module>.<GGAIN_MDIDX>". A missing or empty entry gives a plain ProGain;
				// otherwise ProGain_Index gets the parsed number, and int.Parse throws for
				// non-numeric text.
				var key = $"{VoiceControlSystem.G_GainModule}.{ParamList.GGAIN_MDIDX}";
                var modIdx = TransList.ContainsKey(key) ? TransList[key] : null;
                if (string.IsNullOrEmpty(modIdx))
                {
                    return new ProGain(m.ElementAt(0), gains.ToList());
                }
                return new ProGain_Index(int.Parse(modIdx), m.ElementAt(0), gains.ToList());
            }
            else
            {
                // No dynamic-gain module means a null GGain.
                return null;
            }
        }

        /// <summary>
        /// 得到Peq值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitPeq(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Only a default branch exists, so every device gets INITpeq results keyed by their
            // key. Enum.Parse still throws for names not in DevInterface.Devid.
            var devid = (DevInterface.Devid)Enum.Parse(typeof(DevInterface.Devid), dm.DevRelInfo.Current_MD.NAME.Replace("-", string.Empty));
            switch (devid)
            {
               
                default:
                    var peqs = INITpeq(mdDt, listdef.ToList(), dm);
                    dm.Peq = peqs.ToDictionary(item => item.key, item => item);
                    break;
            }
        }
        /// <summary>
        /// 得到EQ旁通
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitEQBp(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {

            dm.EQBp = InlitEQBypass(mdDt, listdef.ToList());
        }
        /// <summary>
        /// 得到通道EQ旁通
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitChnEQBp(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            dm.EQBypass = InlitEQBypassChn(mdDt, listdef);
        }

        /// <summary>
        /// 得到DSP461的HPF滤波器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProFirHlpf InlitFirHPF(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // HPF definitions are the non-gain parameters whose lower-cased PARAM contains "hpf"
            // and whose CHN equals ConstDef.Featfir.
            var param = from d in listdef
                        where !d.PARAM.Contains(ParamList.GAIN)
                            && d.PARAM.ToLower().Contains("hpf")
						    && d.CHN == ConstDef.Featfir
                        select d;

            // Finds the value entries for each definition: any mdDt parameter in a row with the
            // same module name and the same IFKEY.
            var mod = from x in mdDt
                      from p in x.PARAM_VALUE
                      from d in param
                      where (x.MODULE == d.MODULE) && d.IFKEY == p.IFKEY
                      select new FirHlpfModel() { Mod = x, Param = p };
            // Pairs each found entry with every definition of the same IFKEY, so ProFirHlpf
            // receives the definition's VALUE as well. FirstOrDefault keeps only the first pair
            // and gives null when nothing matched.
            var final = from c in mod
                        from a in param
                        where c.Param.IFKEY == a.IFKEY
                        select new ProFirHlpf(c.Mod, c.Param, a.VALUE);
            return final.FirstOrDefault();
        }

        /// <summary>
        /// 得到DSP461的LPF滤波器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProFirHlpf InlitFirLPF(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Same three-step lookup as InlitFirHPF, with "lpf" in place of "hpf".
            var param = from d in listdef
                        where !d.PARAM.Contains(ParamList.GAIN)
                            && d.PARAM.ToLower().Contains("lpf")
												&& d.CHN == ConstDef.Featfir
                        select d;

            var mod = from x in mdDt
                      from p in x.PARAM_VALUE
                      from d in param
                      where (x.MODULE == d.MODULE) && d.IFKEY == p.IFKEY
                      select new FirHlpfModel() { Mod = x, Param = p };
            var final = from c in mod
                        from a in param
                        where c.Param.IFKEY == a.IFKEY
                        select new ProFirHlpf(c.Mod, c.Param, a.VALUE);
            return final.FirstOrDefault();
        }

        /// <summary>
        /// 得到初始化DSP460的Peq值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProFirPeq[] InlitFirPeq(List<ModIndexModel> mdDt, List<ParamModel> listdef, ref int PeqCount)
        {
            // Returns null unless some mdDt row ID starts with NewConstant.待优化. A row with a null
            // ID throws NullReferenceException here.
            if (mdDt.All(m => !m.ID.StartsWith(NewConstant.待优化)))
            {
                return null;
            }

            // PEQ definitions must name FIREQ5 or FIREQ7, exclude gains, and contain ParamList.Peq
            // in their lower-cased PARAM.
            var param = from d in listdef
                        where (d.PARAM.Contains(ConstArray.FIREQ5)||d.PARAM.Contains(ConstArray.FIREQ7)) 
                        where !d.PARAM.Contains(ParamList.GAIN) && d.PARAM.ToLower().Contains(ParamList.Peq)
                        select d;
            // Works on the rows returned by Util.Util.CopyObject(mdDt). A row matches when its ID
            // equals the definition's MODULE, then ConstArray.LOWLINE, then the fourth field of
            // the entry's IFKEY split on ConstArray.ChrList[6], and the definition's CHN equals
            // that same field. For IFKEY fields A, B, C, D the row ID must be MODULE + LOWLINE +
            // D. An IFKEY with fewer than four fields throws IndexOutOfRangeException.
            var mod = from x in Util.Util.CopyObject(mdDt)
                      where x.ID.StartsWith(NewConstant.待优化)
                      from p in x.PARAM_VALUE
                      from d in param
                      where x.ID == d.MODULE + ConstArray.LOWLINE + p.IFKEY.Split(ConstArray.ChrList[6])[3] && d.CHN == p.IFKEY.Split(ConstArray.ChrList[6])[3]
                      select new FirPeqModel(x, p);
            // Each matched entry is joined again with every definition of the same IFKEY to obtain
            // the definition's VALUE.
            var final = from c in mod
                        from a in param
                        where c.Param.IFKEY == a.IFKEY
                        select new ProFirPeq(c.Mod, c.Param, a.VALUE);
            // final is a LINQ query, so the as-cast yields null and ToArray runs the query once;
            // PeqCount reports how many entries were built.
            var array = final as ProFirPeq[] ?? final.ToArray();
            PeqCount = array.Count();
            return array.ToArray();
        }

        /// <summary>
        /// 得到初始化DSP460的Peq相位值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProFirPeq[] InlitFirPeq_Phase(List<ModIndexModel> mdDt, List<ParamModel> listdef, ref int PeqCount)
        {
            // Phase PEQ variant: rows are recognised by an ID beginning with ParamList.PHASE, and
            // definitions need an IFKEY with that prefix plus ParamList.PEQ in PARAM, matched
            // case-sensitively here. The row match uses the same MODULE + LOWLINE +
            // fourth-IFKEY-field rule, without the CHN check.
            if (mdDt.All(m => !m.ID.StartsWith(ParamList.PHASE)))
            {
                return null;
            }

            var param = from d in listdef
                        where (d.PARAM.Contains(ConstArray.FIREQ5) || d.PARAM.Contains(ConstArray.FIREQ7))
                        where !d.PARAM.Contains(ParamList.GAIN) && d.PARAM.Contains(ParamList.PEQ)
			    && d.IFKEY.StartsWith(ParamList.PHASE)
                        select d;
            var mod = from x in Util.Util.CopyObject(mdDt)
                      where x.ID.StartsWith(ParamList.PHASE)
                      from p in x.PARAM_VALUE
                      from d in param
					  where x.ID == d.MODULE + ConstArray.LOWLINE + p.IFKEY.Split(ConstArray.ChrList[6])[3] 
                      select new FirPeqModel(x, p);
            var final = from c in mod
                        from a in param
                        where c.Param.IFKEY == a.IFKEY
                        select new ProFirPeq(c.Mod, c.Param, a.VALUE);
            var array = final as ProFirPeq[] ?? final.ToArray();
            PeqCount = array.Count();
            return array.ToArray();
        }



        /// <summary>
        /// 得到HPF
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitHPF(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // INITEQ builds filter entries of the requested kind. Keying by item.key means two
            // entries with the same key throw ArgumentException.
            var hpfs = INITEQ(mdDt, listdef.ToList(), dm, ParamList.HPF);
            dm.Hpf = hpfs.ToDictionary(item => item.key, item => item);
        }
        /// <summary>
        /// 得到Lpf
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitLPF(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var lpfs = INITEQ(mdDt, listdef.ToList(), dm, ParamList.LPF);
            dm.Lpf = lpfs.ToDictionary(item => item.key, item => item);
        }


        /// <summary>
        /// 得到COMP压限器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitComp(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var comps = INITEQ(mdDt, listdef.ToList(), dm, ParamList.COMP);
            // Comp stays null, not an empty collection, when no compressor entries exist.
            dm.Comp = (comps.Any() ? comps : null);
        }

        /// <summary>
        /// 得到AGC通道
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProAGC> InlitAGC(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
			// AGC definitions come from modules whose name contains ParamList.AGC, with gains
			// excluded.
			var agcs = listdef.Where(x => x.PARAM != null && x.MODULE != null && x.MODULE.Contains(ParamList.AGC)).ToList();
            var param = agcs.Where(d => !d.PARAM.Contains(ParamList.GAIN)).ToList();
            // 先得到其他参数
            var a = from x in mdDt
                    from p in x.PARAM_VALUE
                    from d in param
                    where d.PARAM != null && (x.MODULE == d.MODULE && d.IFKEY == p.IFKEY)
                    select new ProAGCModel { Name = x.MODULE, Index = x.INDEX, Id = x.ID, Key = p.IFKEY, DefName = d.VALUE, Value = p.VALUE };
            // 最后将Gain绑定

            var rslt = from c in mdDt
                       from b in a
                       where (b.Id == c.ID) && c.MODULE != null && c.MODULE.Contains(ParamList.AGC)
                       select new MixerAgcTransModel() { Name = b.Name, Index = b.Index, DefName = b.DefName, Key = b.Key, Value = b.Value };

            // ProAGC receives one MixerAgcTransModel per matching combination. rslt re-joins the
            // matches with mdDt by ID, so rows that share an ID multiply the entries.
            var value = new ProAGC(rslt.ToList());

            // The result holds one entry keyed by the ProAGC's own name, even when no AGC
            // parameters exist.
            return new Dictionary<string, ProAGC>() { { value.ProAGCName, value } };

        }

        /// <summary>
        /// 得到扩展器通道值
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProRmsDrc> InlitExtender(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Extender parameters are looked for first; if none exist, the EXP parameters are used
            // instead. The result is null when neither kind exists, otherwise a single entry keyed
            // by the ProRmsDrc's name.
            var extenders = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.EXTENDER));
			//DAP-8410特殊处理
	        if (extenders.Count() == 0) extenders = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.EXP));
            // Materialised once, so the Select and Any below do not re-run the filter.
            var datas = extenders as IList<ParamModel> ?? extenders.ToList();
            IEnumerable<MixerTransModel> rslt = datas.Select(d => new MixerTransModel() { Name = d.MODULE, Def = d, Value = d.VALUE }).ToArray();
            var hpfs = new ProRmsDrc(rslt.ToList());
            return datas.Any() ? new Dictionary<string, ProRmsDrc>() { { hpfs.ProAeqName, hpfs } } : null;
        }

        /// <summary>
        /// 得到扩展器通道值
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProPeakDrc> InlitClip(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Clip entries come from INITPEAKDRC and are keyed by each entry's key.
            var extenders = INITPEAKDRC(mdDt, listdef.ToList(), dm, ParamList.CLIP);
            return extenders.ToDictionary(item => item.key, item => item);
        }

        /// <summary>
        /// 得到Clip Bypass
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string,ProBypass> InlitClipBp(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
			//DAP-8410
            var clips = new List<ParamModel>();
            // For SPECIFIC_ITEM "12" or "17", only parameters containing CLIP followed by '_'
            // count; other devices accept any parameter containing CLIP. If the chosen filter
            // finds nothing, LIMITER parameters are used instead.
            switch (dm.DevRelInfo.Current_MD.SPECIFIC_ITEM)
            {
                case "12":
                case "17":
                    clips = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.CLIP + '_')).ToList();
                    break;
                default:
                    clips = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.CLIP)).ToList();
                    break;
            }
			
			//DAP-8410特殊处理
	        if (clips.Count() == 0) clips = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.LIMITER)).ToList();
            // The dm overload of INITBYPASS is used here; results are keyed by IFKEY.
            var hpfs = INITBYPASS(clips, mdDt, dm);
            return hpfs.ToDictionary(item => item.IFKEY, item => item);
        }


        /// <summary>
        /// 得到Comp Bypass
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitCompBp(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Builds compressor bypass entries with the same INITBYPASS pattern and stores them on
            // dm.CompBp directly instead of returning them.
            var comps = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.COMP)).ToList();
            var matchs = INITBYPASS(comps, mdDt, dm);
            dm.CompBp = matchs.ToDictionary(item => item.IFKEY, item => item);
        }

        /// <summary>
        /// 得到ACG Bypass
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProBypass> InlitAGCBp(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var agcs = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.AGC)).ToList();
            var matchs = INITBYPASS(agcs, mdDt);
            return matchs.ToDictionary(item => item.IFKEY, item => item);
        }
        /// <summary>
        /// 得到ext Bypass
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProBypass> InlitExtBp(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Extender bypass uses only EXTENDER parameters; unlike InlitExtender there is no
            // fallback to EXP.
            var hpfs = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.EXTENDER)).ToList();
            var matchs = INITBYPASS(hpfs, mdDt);
            return matchs.ToDictionary(item => item.IFKEY, item => item);
        }
        /// <summary>
        /// 得到Ng
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProRmsDrc> InlitNg(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Unlike InlitExtender, this returns a one-entry dictionary even when no noise-gate
            // parameters exist.
            var nges = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.NG)).ToList();
            IEnumerable<MixerTransModel> rslt = nges.Select(d => new MixerTransModel() { Name = d.MODULE, Def = d, Value = d.VALUE }).ToArray();
            var hpfs = new ProRmsDrc(rslt.ToList());
            return new Dictionary<string, ProRmsDrc>() { { hpfs.ProAeqName, hpfs } };
        }

        /// <summary>
        /// Noise-gate bypass entries keyed by IFKEY, from the same NG filter as InlitNg.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProBypass> InlitNgBp(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var comps = listdef.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.NG)).ToList();
            var matchs = INITBYPASS(comps, mdDt);
            return matchs.ToDictionary(item => item.IFKEY, item => item);
        }
        /// <summary>
        /// 混音器值
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="defVarDt"></param>
        /// <param name="module"></param>
        /// <param name="paramModule"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, ProMixer> InlitMixer(List<ModIndexModel> mdDt, List<ParamModel> defVarDt, string module = "MIXER", string paramModule = "MIXER")
        {
            // Only InvalidCastException is turned into a null result. Missing OTHER_DEF keys,
            // unparsable numbers and a list with fewer than two mixers still throw to the caller.
            try
            {
                //先查询指标值
                var datas = from param in defVarDt
                            where param.PARAM.ToLower().Contains(ParamList.MIXER_GAIN)
                                  && param.MODULE == paramModule

                            from x in mdDt
                            where x.MODULE != null && x.MODULE == module
                            // 模块名相同&&点后面东西相同
                            from d in x.PARAM_VALUE
                            where (x.MODULE == param.MODULE && param.DT == d.DT)
                            select new MixerTransModel
                            {
                                Def = param, // 模块定义
                                Index = x.INDEX, // 模块索引
                                Name = x.MODULE, // 模块名称
                                MDidx = d.DT,// 对应索引
                                Value = d.VALUE     // 参数值
                            };
                // The query above joins definitions whose lower-cased PARAM contains
                // ParamList.MIXER_GAIN and whose MODULE equals paramModule with every value entry
                // of the rows named module, where definition DT equals entry DT. Each match keeps
                // the definition, row INDEX and name, entry DT as MDidx, and entry VALUE. listtemp
                // materialises it once for both passes.
                var listtemp = datas as IList<MixerTransModel> ?? datas.ToList();
                var mixers = listtemp.Select(item =>
                {
                    // The symbol decides how numbers are scaled: GetValidValue returns the value
                    // unchanged for OPLUS, OMINUS and AMINUS, and otherwise parses the symbol text
                    // placed in front of the number.
                    string symbol = (string)item.Def.OTHER_DEF["SYMBOL"];
                    uint Steps;
                    float step = 0;

                    // A STEPS value that parses as a whole number is used as the step directly.
                    // Anything else, such as "0.5", falls back to 1 for the three plain symbols or
                    // the symbol-scaled 0.1 otherwise, with every '-' removed from its text so the
                    // step is not negative. A missing or blank STEPS leaves step at 0, and the
                    // float divisions below then give infinity or NaN instead of throwing.
                    if (item.Def.OTHER_DEF["STEPS"] != null && item.Def.OTHER_DEF["STEPS"].ToString() != "")
                    {
                        if (uint.TryParse(item.Def.OTHER_DEF["STEPS"] as string, out Steps))
                        {
                            step = Steps;
                        }
                        else
                        {
                            step = Equals(symbol, ConstDef.OPLUS) || Equals(symbol, ConstDef.OMINUS) || Equals(symbol, ConstDef.AMINUS)
                                 ? GetValidValue(1, symbol)
                                 : GetValidValue(0.1F, symbol);
                            //近似处理1×10-x 为10-x;
                            step = float.Parse(step.ToString(CultureInfo.InvariantCulture).Replace("-", ""));
                        }
                    }

                    // Example with one of the three plain symbols: MIN "-60", MAX "12" and STEPS
                    // "2" give step 2, start -30 and end 6. The current value is decoded from the
                    // hex text in item.Value by ConvertHexToSignedInt.
                    ProMixer mixer = new ProMixer(
                        item,
                        GetValidValue(VoiceControlSystem.ConvertHexToSignedInt(item.Value), symbol),
                        GetValidValue(float.Parse(item.Def.OTHER_DEF["MIN"] as string), symbol) / step,
                        GetValidValue(float.Parse(item.Def.OTHER_DEF["MAX"] as string), symbol) / step,
                        step
                        );
                    return mixer;
                }).OrderBy(item => item.Index).ToList();

                // No matching mixer gains means null rather than an empty dictionary.
                if (mixers.Count == 0)
                {
                    return null;
                }
                // Named channels from the channel-name module trigger a second pass that rebuilds
                // mixer entries for each channel.
                var channels = InlitVirtualChannels(defVarDt, VoiceControlSystem.ChannelNameModule);
                if (channels.Count > 0)
                {
                    foreach (KeyValuePair<string, string> channel in channels)
                    {
                        // Candidate module names are the distinct names already present, plus
                        // ConstDef.MIXER at the front. search then takes every joined item whose
                        // OTHER_DEF CHANNEL equals this channel's key; it is deferred and is
                        // re-run by the Any test inside the loop.
                        var mixerName = mixers.Select(item => item.Name).Distinct().ToList();
                        mixerName.Insert(0, ConstDef.MIXER);
                        // 目测是筛选数据集
                        var search = from item in listtemp
                                     where (mixerName.Contains(item.Name)
                                            && item.Def.OTHER_DEF["CHANNEL"].Equals(channel.Key))
                                     select item;
                        foreach (MixerTransModel current in search)
                        {
                            string symbol = current.Def.OTHER_DEF["SYMBOL"].ToString();
                            float init = GetValidValue((float)Convert.ToDouble(current.Value), symbol);
                            float start = GetValidValue((float)Convert.ToDouble(current.Def.OTHER_DEF["MIN"]), symbol);
                            float end = GetValidValue((float)Convert.ToDouble(current.Def.OTHER_DEF["MAX"]), symbol);
                            uint Steps;
                            float step = 0;

                            // Step rules are the same as in the first pass.
                            if (current.Def.OTHER_DEF["STEPS"] != null&& current.Def.OTHER_DEF["STEPS"].ToString() != "")
                            {
                                if (uint.TryParse(current.Def.OTHER_DEF["STEPS"] as string, out Steps))
                                {
                                    step = Steps;
                                }
                                else
                                {
                                    step = Equals(symbol, ConstDef.OPLUS) || Equals(symbol, ConstDef.OMINUS) ||
                                           Equals(symbol, ConstDef.AMINUS)
                                        ? GetValidValue(1, symbol)
                                        : GetValidValue(0.1F, symbol);
                                    step = float.Parse(step.ToString(CultureInfo.InvariantCulture).Replace("-", ""));
                                }
                            }
                            // This drops only the mixer that shares both the name and the MDidx
                            // of the current item.
                            mixers = mixers.Where(item => item.Name != current.Name || item.MDidx != current.MDidx).ToList();
                            // overlap checks whether an entry with the same definition CHN and
                            // MDidx still remains after that removal.
                            bool overlap = mixers.Any(item => item.Def.CHN.Equals(current.Def.CHN)
                                                              && item.MDidx == current.MDidx);
                            // When the search found a MIXER-named item, this call builds the
                            // VMIXER dictionary, and an overlapping entry remains, the rebuilt
                            // entry is not added and the overlap keeps its place. In every other
                            // case the rebuilt entry is appended at the end of the list.
                            if (search.Any(item => item.Name.Equals(ConstDef.MIXER))
                                && module == ConstDef.VMIXER
                                && overlap)
                            {
                                continue;
                            }
                            mixers.Add(new ProMixer(
                                current,
                                GetValidValue(init, symbol),
                                GetValidValue(start, symbol) / step,
                                GetValidValue(end, symbol) / step,
                                step
                                ));
                        }
                    }
                }
                // The first list entry becomes the MIXER value and the second the VMIXER value.
                // The list must therefore hold at least two entries, or
                // ArgumentOutOfRangeException is thrown, and the catch below does not cover that.
                return new Dictionary<string, ProMixer>() { { ConstDef.MIXER, mixers[0] }, { ConstDef.VMIXER, mixers[1] } };
            }
            catch (InvalidCastException)
            {
                return null;
            }
        }

        /// <summary>
        /// 混音器值
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="defVarDt"></param>
        /// <param name="module"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, ProMixerMask> InlitMixerMask(List<ModIndexModel> mdDt, List<ParamModel> defVarDt, string module = "MIXER_MASK")
        {
            try
            {
                // When nothing throws, the result has exactly one entry, keyed ParamList.N, whose
                // value may be null.
                Dictionary<string, ProMixerMask> isMaskdic = new Dictionary<string, ProMixerMask>();
                //先查询指标值
                var datas = from param in defVarDt
                            where (param.PARAM.ToLower().Contains(ParamList.MIXER_GAIN_MASK))
                                 && (param.MODULE.Equals(module))
                            from x in mdDt
                            where (x.MODULE != null) && (x.MODULE == module)
                            from d in x.PARAM_VALUE
                        // 模块名相同&&点后面东西相同
                        where (x.MODULE == param.MODULE && param.INDEX == int.Parse(d.IFKEY))
                            select new MixerTransModel
                            {
                                Def = param,// 模块定义
                                Index = x.INDEX,// 模块索引
                                Name = x.MODULE,// 模块名称
                                MDidx = d.DT,// 对应索引
                                Value = d.VALUE// 参数值
                            };
                // The join keeps value entries of the mask module whose IFKEY, parsed as an
                // integer, equals the definition's INDEX. A non-numeric IFKEY on any such entry
                // throws FormatException, which the catch does not cover.
                var listtemp = datas as IList<MixerTransModel> ?? datas.ToList();
                var mixers = listtemp.Select(item =>
                    {
                        string symbol = (string)item.Def.OTHER_DEF["SYMBOL"];
                        var step = Equals(symbol, ConstDef.OPLUS) || Equals(symbol, ConstDef.OMINUS) || Equals(symbol, ConstDef.AMINUS)
                                 ? GetValidValue(1, symbol)
                                 : GetValidValue(0.1F, symbol);
                        //近似处理1×10-x 为10-x;
                        step = float.Parse(step.ToString(CultureInfo.InvariantCulture).Replace("-", ""));

                        // A mask entry carries the hex-decoded value and integer MIN and MAX from
                        // OTHER_DEF; both limits must be integer text for int.Parse.
                        ProMixerMask mixer = new ProMixerMask(
                            item,
                            VoiceControlSystem.ConvertHexToSignedInt(item.Value),
                            int.Parse(item.Def.OTHER_DEF["MIN"]),
                            int.Parse(item.Def.OTHER_DEF["MAX"])
                            );
                        return mixer;
                    }).OrderBy(item => item.Index).ToList();
                Action<IList<ProMixerMask>, string, Dictionary<string, ProMixerMask>> matching = null;
                matching = new Action<IList<ProMixerMask>, string, Dictionary<string, ProMixerMask>>(
                    (item, paramKey, items) =>
                {
                    ProMixerMask match = null;
                    // The ON/OFF entries are turned by GetMixerMasdic into a map from index to
                    // enabled flag.
                    var mixars = mixers.Where(d => d.Name == ParamList.MIXER_MASK_ONOFF);
                    ConcurrentDictionary<uint, bool> targetMixars = GetMixerMasdic(mixars.ToList());
                    if (targetMixars.Count > 0)
                    {
                        // For each enabled index, the gain entry with that MDidx is looked up. A
                        // later enabled index replaces an earlier match, so the last enabled index
                        // in the map's enumeration order wins. SingleOrDefault throws if two gain
                        // entries share that MDidx.
                        foreach (var s in targetMixars)
                        {
                            if (s.Value)
                            {
                                match = mixers.Where(d => (d.Name == ParamList.MIXER_MASK_GAIN && d.MDidx == s.Key)).SingleOrDefault();
                            }
                        }
                    }
                    items.Add(paramKey, match);
                });
                matching(mixers, ParamList.N, isMaskdic);
                return isMaskdic;
            }
            catch (InvalidCastException)
            {
                return null;
            }
        }
        /// <summary>
        /// 通道名称
        /// </summary>
        /// <param name="dm"></param>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitChannelNames(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Channel names are gathered per module parameter, normalised by DataAdjust.ChannelStr
            // with the DataAdjust.EMicOrLine.嘉尔 option, then stored as NameModel objects under the
            // same keys.
            var names = GetModuleParamAsDict(mdDt, listdef, ParamList.CHN_NAME);
            names = DataAdjust.ChannelStr(names, DataAdjust.EMicOrLine.嘉尔);
            dm.ChannelNames = (from d in names select new NameModel() { Key = d.Key, Value = d.Value }).ToDictionary(item => item.Key, item => item);
        }

        /// <summary>
        /// 延迟
        /// </summary>
        /// <param name="dm"></param>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitDelay(DevMess dm, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Delay values are keyed the same way as channel names, but without the ChannelStr
            // normalisation.
            var delays = GetModuleParamAsDict(mdDt, listdef, ParamList.DELAY);
            dm.Delay = (from d in delays select new DelayModel() {Key = d.Key, Value = d.Value }).ToDictionary(item => item.Key, item => item);
        }

        /// <summary>
        /// 得到AMP输出阻抗检测值
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProAMPImpedance> InlitAMPImpedance(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var param = from x in listdef
                        where x.PARAM != null && x.PARAM.Contains(ParamList.IMP)
                        select x;
            return param.ToDictionary(item=>item.IFKEY,item => new ProAMPImpedance(item));
        }

        /// <summary>
        /// 得到AMP功放阻抗检测值
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ArrayFloat InlitAMPImpedances(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // SingleOrDefault gives null when the exact passive-control parameter is absent, and
            // the method then returns null. It throws InvalidOperationException if two parameters
            // share that name.
            var Impedances = listdef.SingleOrDefault(item=>item.PARAM=="."+ParamList.AmpPassiveControl);
            if (Impedances != null)
            {
                return new ArrayFloat(Impedances);
            }
            return null;
        }
        /// <summary>
        /// 得到AMP消除回声
        /// </summary>
        /// <param name="listdef"></param>
        /// <param name="devMess"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LimitThrdParam InitAMPConfigparam(List<ParamModel> listdef, DevMess devMess)
        {
            // Labels combine the threshold resource with the upper or lower limit resource,
            // separated by a space.
            var upper = Resources.Threshold + " " + Resources.UpperLimit;
            var lowwer = Resources.Threshold + " " + Resources.LowerLimit;
            // Each ECHO parameter becomes a new ParamModel that copies IFKEY, PARAM and VALUE and
            // carries a fixed OTHER_DEF: name "max", step "0.1", symbol "d", and the upper label
            // when PARAM contains ParamList.UPPER, else the lower one. Convert.ToSingle reads
            // VALUE with the current culture and throws FormatException for non-numeric text when
            // ToList runs the query.
            var limitParam = listdef.Where(x => x.PARAM.Contains(ParamList.ECHO)).Select(x => new LimitParamModel
            {
                Def = new ParamModel
                {
                    IFKEY = x.IFKEY,
                    PARAM = x.PARAM,
                    VALUE = x.VALUE,
                    OTHER_DEF = new Dictionary<string, string>
                        {
                            {"NAME", "max"},
                            {"TRANS", x.PARAM.Contains(ParamList.UPPER) ? upper : lowwer},
                            {"STEPS", "0.1" },
                            {"SYMBOL", "d"}
                        }
                },
                Value = Convert.ToSingle(x.VALUE)
            });
            var result = new LimitThrdParam(limitParam.ToList());
            return result;
        }

        /// <summary>
        /// 数字信号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProDigitalSignal> InlitDigitalSignal(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Digital-signal selections are limited to the digital module and keyed by IFKEY.
            var d = from x in listdef
                    where x.MODULE != null
                          && x.MODULE == ParamList.Digital_Module
                          && x.PARAM.Contains(ParamList.SELECT)
                    select x;
            return d.ToDictionary(item  => item.IFKEY, item => new ProDigitalSignal(item));
        }
        /// <summary>
        /// 输入模式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProInputMode> InlitInMode(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Every parameter in listdef qualifies here, so each needs a distinct non-null IPORT.
            // A null IPORT throws ArgumentNullException and a repeated one ArgumentException.
            var d = from x in listdef
                    where x.PARAM != null
                    select x;
            return d.ToDictionary(item => item.IPORT, item => new ProInputMode(item));
        }

        /// <summary>
        /// 输入
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string,ProInSrc> InlitXLR_In(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // XLR inputs and outputs share the XLR_IN marker and are told apart by
            // ParamList.CHN_OUT; both dictionaries are keyed by IPORT.
            var d = from x in listdef
                    where x.PARAM != null &&
                          x.PARAM.Contains(ParamList.XLR_IN) &&
                          !x.PARAM.Contains(ParamList.CHN_OUT)
                    select x;
            return d.ToDictionary(item => item.IPORT, item => new ProInSrc(item));
        }

        /// <summary>
        /// 输出
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProInSrc> InlitXLR_Out(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ParamList.XLR_IN) && x.PARAM.Contains(ParamList.CHN_OUT)
                    select x;
            return d.ToDictionary(item => item.IPORT, item => new ProInSrc(item));
        }


        /// <summary>
        /// 创建组合框子项表
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ObservableCollection<ComboxItem> CreatePatamList(ModIndexModel dr, string param)
        {
            // Builds combo-box items for one parameter of a module row, preferring translation
            // items for the current firmware. Along the way it may overwrite that parameter's
            // VALUE in dr when a translation matches.
            var source = new ObservableCollection<ComboxItem>() { };
            // Translation entries come from every parameter in dr named param and are kept only
            // when their FIRMWARE equals GlobalVariants.FirmWare.
            var all = (
                          from p in dr.PARAM_VALUE
                          where p.PARAM == param
                          from a in p.TRANS
                          where a.FIRMWARE == GlobalVariants.FirmWare
                          select a
                      ).ToList();
            var allTc = all.Select(t => t.ITEM).ToList();
            if (all.Count > 0)
            {
                double hex;
                string value;
                // First throws InvalidOperationException if dr has no parameter named param; exist
                // is the stored value text.
                var exist = dr.PARAM_VALUE.First(p => p.PARAM == param).VALUE;
                double output = 0;
                // Decimal text takes the first branch: "26" becomes hex "1A" (base-16 text,
                // upper-cased), though int.Parse still throws for text such as "1.5" that double
                // accepts. Other text is treated as hex with a two-character prefix: "0x1a" gives
                // value "1a" and output 26, an invalid hex body gives output 0, and text shorter
                // than two characters throws.
                var ok = double.TryParse(exist, out hex);
                if (ok)
                {
                    value = Convert.ToString(int.Parse(exist), 16).ToUpper();
                }
                else
                {
                    value = exist.Remove(0, 2);
                    output = int.TryParse(value, NumberStyles.HexNumber, null, out int hexValue) ? hexValue : 0;
                }
                if (!ok)
                {
                    var matches = all.FindAll(a =>
                        {
                            // A translation's hex form is output itself when CONVERT is empty, or
                            // the result of substituting output for "val" in CONVERT and
                            // evaluating it with calc. Base-16 Convert.ToString yields lowercase
                            // digits and the comparison with value is case-sensitive, so "0x1a"
                            // can match while "0x1A" cannot. An empty CONVERT also matches when
                            // exist equals the translation's VALUE exactly.
                            var tran = a.CONVERT == ""
                                    ? Convert.ToString((int)output, 16)
                                    : Convert.ToString((int)
                                        calc.CalculationByString(a.CONVERT.Replace("val", output.ToString(CultureInfo.InvariantCulture))), 16);
                            return tran == value || a.CONVERT == "" && exist == a.VALUE;
                        }
                    );
                    // With two or more matches, the second match's item list fills the combo box.
                    // Items already present (compared case-insensitively on value and name) and
                    // items equal to NewConstant.待优化 are skipped. The stored value is then
                    // replaced by the VALUE of the first match that has one, and the method
                    // returns early; FirstOrDefault(...).VALUE throws if no match has a VALUE.
                    if (matches.Count() > 1)
                    {
                        var targetItem = matches.ElementAt(1);
                        foreach (ItemModel item in targetItem.ITEM)
                        {
                            var value1 = item.VALUE.ToUpper();
                            var value2 = item.NAME.ToUpper();
                            if (source.Any(item1 => item1.val.ToUpper() == value1 && item1.disPlay.ToUpper() == value2))
                            {
                                continue;
                            }
                            if (value1 == NewConstant.待优化 || value2 == NewConstant.待优化)
                            {
                                continue;
                            }
                            source.Add(new ComboxItem() { val = item.VALUE, disPlay = item.NAME });
                        }
                        var valueTemp = matches.FirstOrDefault(x => x.VALUE != null).VALUE;
                        dr.PARAM_VALUE.First(p => p.PARAM == param).VALUE = valueTemp;
                        return source;
                    }
                    // A single match only rewrites the stored VALUE; items are filled by the later
                    // steps.
                    if (matches.Count() == 1)
                    {
                        var valueTemp = matches.FirstOrDefault(x => x.VALUE != null).VALUE;
                        dr.PARAM_VALUE.First(p => p.PARAM == param).VALUE = valueTemp;
                    }
                }
                // foundTC tells whether the original exist text, not a VALUE written just above,
                // appears among the firmware items. For hex text an item counts when its CONVERT
                // is empty and its VALUE equals exist, or when its converted hex equals value
                // numerically; int.Parse throws if value is not hex. For decimal text an item
                // counts only when its VALUE equals exist.
                bool foundTC;
                if (!ok)
                {
                    foundTC = allTc.Any(items => items.Any(a => a.CONVERT == "" && exist == a.VALUE) ||
                        items.Any(a => int.Parse(a.CONVERT == ""
                            ? Convert.ToString((int)output, 16)
                            : Convert.ToString((int)
                                calc.CalculationByString(a.CONVERT.Replace("val", output.ToString(CultureInfo.InvariantCulture))),
                                16), NumberStyles.HexNumber) == int.Parse(value, NumberStyles.HexNumber))
                        );
                }
                else
                {
                    foundTC = allTc.Any(items => items.Any(a => a.VALUE == exist));
                }
                // Without such an item, the items of the first translation entry of the first
                // parameter named param are added regardless of firmware, again skipping
                // NewConstant.待优化 entries.
                if (!foundTC)
                {
                    dr.PARAM_VALUE.First(p => p.PARAM == param).TRANS.FirstOrDefault().ITEM.ForEach(i =>
                    {
                        if (i.VALUE.ToUpper() == NewConstant.待优化.ToUpper() || i.NAME.ToUpper() == NewConstant.待优化.ToUpper())
                        {
                            return;
                        }
                        source.Add(new ComboxItem() { val = i.VALUE, disPlay = i.NAME });
                    });
                }
                // If nothing was added but a value exists, the combo falls back to the raw entries
                // of that parameter, each shown through ParamHelper.RegularControl.
                if (!string.IsNullOrEmpty(exist) && source.Count == 0)
                {
                    // 默认根据数据库的设备显示
                    var res = dr.PARAM_VALUE.Where(p => p.PARAM == param)
                        .Select(item => new ComboxItem() { val = item.VALUE, disPlay = Convert.ToString(ParamHelper.RegularControl(1, item.VALUE, -32896)) }).ToArray();
                    return new ObservableCollection<ComboxItem>(res);
                }
            }
            else
            {
                // 默认根据数据库的设备显示
                var res = dr.PARAM_VALUE.Where(p => p.PARAM == param)
                    .Select(item => new ComboxItem() { val = item.VALUE, disPlay =
                    ParamList.USB_OTG_ROLE == param || ParamList.BACKUP == param || ParamList.Standby == param || ParamList.REF_CLOCK == param
                    ? item.VALUE
                    :Convert.ToString(ParamHelper.RegularControl(1, item.VALUE, -32896)) }).ToArray();
                // With no firmware translations, the combo lists the raw entries. The four listed
                // parameters show their VALUE text unchanged; all others are shown through
                // ParamHelper.RegularControl.
                return new ObservableCollection<ComboxItem>(res);
            }
            // Reached when items were added from translations, or when exist is empty and none
            // were added, which gives an empty list.
            return source;
        }

        /// <summary>
        /// 通用选择
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProSource> InlitFinalSel(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Yields the module row once per SELECT parameter it holds, so a final-select row with
            // two SELECT parameters produces two identical keys and ToDictionary throws
            // ArgumentException.
            var d = from x in mdDt
                    from p in x.PARAM_VALUE
                    where x.MODULE == ParamList.Final_Select_Module && p.PARAM.Contains(ParamList.SELECT)
                    select x;
            // The key is "<row INDEX>.<PARAM>", using the parameter at position
            // ConstArray.ShortList[0] in the row's PARAM_VALUE. That same parameter's combo items
            // come from CreatePatamList, which may rewrite its VALUE.
            return d.ToDictionary(m => $"{m.INDEX}.{m.PARAM_VALUE[ConstArray.ShortList[0]].PARAM}",
                m => new ProSource(m, CreatePatamList(m, m.PARAM_VALUE[ConstArray.ShortList[0]].PARAM)));
        }

        /// <summary>
        /// 输入音频噪音选择
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProInputMode> InitAudioNoise(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Input audio/noise selections need In_Param in PARAM and a CHN containing GTCHN or
            // GRCHN; they are keyed by IFKEY.
            var d = from x in listdef
                    where
                        x.PARAM != null && (x.PARAM.Contains(ParamList.In_Param)) && x.CHN != null &&
                        (x.CHN.Contains(ParamList.GTCHN) || x.CHN.Contains(ParamList.GRCHN))
                    select x;
            return d.ToDictionary(item=>item.IFKEY,item => new ProInputMode(item));
        }
        /// <summary>
        /// VU
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProDspVu> InlitVu(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // Channel names from InitChannelNames, used below to append a channel name to VU
            // entries by MDidx.
            var chn = InitChannelNames(dm, mdDt, listdef);
            // isPow is true when the device name contains ParamList.DAP2; it is passed only to the
            // input-side ProDspVu.
            var isPow = dm.DevRelInfo.Current_MD.NAME.Contains(ParamList.DAP2);
            var datas = from param in listdef
                        where (param.PARAM.ToLower().Contains(ParamList.VU))
                              && param.PARAM.ToLower().Contains(ParamList.TESTTONE)

                        from x in mdDt
                        where x.MODULE != null && x.MODULE == ParamList.VU
                        from d in x.PARAM_VALUE
                        where (x.MODULE == param.MODULE && param.INDEX == int.Parse(d.IFKEY))
                        select new
                        {
                            Def = param,
                            Name = x.MODULE,
                            MDidx = d.DT,
                            Value = d.VALUE
                        };
            // The query above joins definitions holding both ParamList.VU and ParamList.TESTTONE
            // in their lower-cased PARAM with VU module entries whose integer IFKEY equals the
            // definition INDEX; a non-numeric IFKEY there throws FormatException. The results are
            // handled as dynamic, so member access below is resolved at run time.
            var enumerable = datas as IList<dynamic> ?? datas.ToList<dynamic>();
            // Name rules: a definition whose INCMODULE is NewConstant.SMX is named by that
            // INCMODULE. Otherwise the module name gets the channel name for this MDidx appended
            // when one exists, e.g. module "VU", MDidx "3" and channel name "Mic" give "VUMic".
            var vus = enumerable.Select(x => new TransModel
            {
                Def = x.Def,
                Value = x.Value,
                Name = x.Def.INCMODULE == NewConstant.SMX
                    ? x.Def.INCMODULE + string.Empty
                    : chn.Keys.Contains(x.MDidx) ? x.Name + chn[x.MDidx] : x.Name
            }).ToList();
            // Input and output entries are built from the same list; the boolean tells ProDspVu
            // which side it represents.
            return new Dictionary<string, ProDspVu>
            {
                {KeyList.VuInput, new ProDspVu(vus, true, isPow)},
                {KeyList.VuOutput, new ProDspVu(vus, false)}
            };
        }
        /// <summary>
        /// Limiter and UV
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, LimitVU> InlitLimiterUV(List<ModIndexModel> mdDt, List<ParamModel> listdef, DevMess dm)
        {
            // Same construction as InlitVu, here for limiter and UVE definitions joined with the
            // UVE module's value entries.
            var chn = InitChannelNames(dm, mdDt, listdef);
            var datas = from param in listdef
                        where (param.PARAM.ToLower().Contains(ParamList.LIMITER1)
                               || param.PARAM.ToLower().Contains(ParamList.LIMITER2)
                               || param.PARAM.ToLower().Contains(ParamList.UVE))
                              && param.PARAM.ToLower().Contains(ParamList.TESTTONE)

                        from x in mdDt
                        where x.MODULE != null && x.MODULE == ParamList.UVE
                        from d in x.PARAM_VALUE
                        where (x.MODULE == param.MODULE && param.INDEX == int.Parse(d.IFKEY))
                        select new
                        {
                            Def = param,
                            Name = x.MODULE,
                            MDidx = d.DT,
                            Value = d.VALUE
                        };
            var enumerable = datas as IList<dynamic> ?? datas.ToList<dynamic>();
            var vus = enumerable.Select(x => new TransModel
            {
                Def = x.Def,
                Value = x.Value,
                Name = x.Def.INCMODULE == NewConstant.SMX
                    ? x.Def.INCMODULE + string.Empty
                    : chn.Keys.Contains(x.MDidx) ? x.Name + chn[x.MDidx] : x.Name
            }).ToList();
            // Each side receives the key of the other side.
            return new Dictionary<string, LimitVU>
            {
                { KeyList.LimitVuL, new LimitVU(vus, KeyList.LimitVuR)},
                { KeyList.LimitVuR, new LimitVU(vus, KeyList.LimitVuL)}
            };
        }
        /// <summary>
        /// 正玄波信号
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProSineWave InlitSineWave(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Returns null when the device has no STG_GEN module.
            if (mdDt.Any(m => m.MODULE == ConstArray.STG_GEN))
            {
                // dataValue yields the STG_GEN row once per parameter it holds, so ProSineWave
                // receives that row repeated as many times as the row has entries.
                var dataValue = from x in mdDt
                                where x.MODULE == ConstArray.STG_GEN
                                from p in x.PARAM_VALUE
                                select x;
                var defs = (from x in listdef
                           where x.MODULE == ConstArray.STG_GEN
                           select x).ToList();
                // Channel-name pairs (DT, VALUE) from the channel-name module, passed through to
                // ProSineWave.
                var chs = from x in mdDt
                          where
                              x.MODULE != null &&
                              x.MODULE == ConstArray.CHN_NAME
                          from p in x.PARAM_VALUE
                          where p.PARAM != null && p.PARAM.Contains(ParamList.CHN_NAME)
                          select new { key = p.DT, value = p.VALUE };
                // //赋值
                Action<ModIndexModel> assign = null;
                assign = item =>
                {
                    // defs is a list, so defsTemp is the same list and the added copies reach
                    // the defs.ToList() passed to the constructor below.
                    var defsTemp = defs as IList<ParamModel> ?? defs.ToList();
                    // The amplitude definition must exist, or First throws. Its IPORT is set to
                    // "1" on the shared object, and for every amplitude entry of the module a copy
                    // with that entry's IFKEY is appended to defs.
                    var waveAmptream = defs.First(d => d.ORD == ParamList.SINEWAVE_AMPLITUDE);
                    var options = item.PARAM_VALUE.Where(v => v.PARAM.Contains(ParamList.SINEWAVE_AMPLITUDE));
                    waveAmptream.IPORT = "1";
                    foreach (var option in options)
                    {
                        var waveAmp = new ParamModel();
                        new DbHelper(null).CopyModel(waveAmp, waveAmptream);
                        waveAmp.IFKEY = option.IFKEY;
                        defsTemp.Add(waveAmp);
                    }
                };
                // The assignment runs once, on the first STG_GEN row and before the constructor
                // call, so the copies are in the defs list handed over below.
                assign(mdDt.First(m => m.MODULE == ConstArray.STG_GEN));
                return new ProSineWave(dataValue.ToList(), defs.ToList(), chs.ToList());
            }
            return null;
        }


        /// <summary>
        /// 正玄波信号
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProPinkNoise InlitSineWave_DAP(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Returns null for every device.
            return null;
        }

        /// <summary>
        /// 粉噪音信号
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProPinkNoise InlitPinkNoise(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Same construction as InlitSineWave, for the pink-noise module and
            // PINKNOISE_AMPLITUDE.
            if (mdDt.Any(m => m.MODULE == ConstArray.TONEPINK))
            {
                var dataValue = from x in mdDt
                                where x.MODULE == ConstArray.TONEPINK
                                from p in x.PARAM_VALUE
                                select x;
                var defs = (from x in listdef
                           where x.MODULE == ConstArray.TONEPINK
                           select x).ToList();
                var chs = from x in mdDt
                          where
                              x.MODULE != null &&
                              x.MODULE == ConstArray.CHN_NAME
                          from p in x.PARAM_VALUE
                          where p.PARAM != null && p.PARAM.Contains(ParamList.CHN_NAME)
                          select new { key = p.DT, value = p.VALUE };
                // //赋值
                Action<ModIndexModel> assign = null;
                assign = item =>
                {
                    var defsTemp = defs as IList<ParamModel> ?? defs.ToList();
                    var waveAmptream = defs.First(d => d.ORD == ParamList.PINKNOISE_AMPLITUDE);
                    var options = item.PARAM_VALUE.Where(v => v.PARAM.Contains(ParamList.PINKNOISE_AMPLITUDE));
                    waveAmptream.IPORT = "1";
                    foreach (var option in options)
                    {
                        var waveAmp = new ParamModel();
                        new DbHelper(null).CopyModel(waveAmp, waveAmptream);
                        waveAmp.IFKEY = option.IFKEY;
                        defsTemp.Add(waveAmp);
                    }
                };
                assign(mdDt.First(m => m.MODULE == ConstArray.TONEPINK));
                return new ProPinkNoise(dataValue.ToList(), defs.ToList(), chs.ToList());
            }
            return null;
        }

        /// <summary>
        /// 白噪音信号
        /// </summary>
        /// <param name="mdDt"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProWhiteNoise InlitWhiteNoise(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // White noise reads the STG_GEN module like the sine wave. The template definition is
            // found by WHITENOISE_AMPLITUDE, while the entries that receive copies are selected by
            // WHITENOISE_GAIN.
            if (mdDt.Any(m => m.MODULE == ConstArray.STG_GEN))
            {
                var dataValue = from x in mdDt
                                where x.MODULE == ConstArray.STG_GEN
                                from p in x.PARAM_VALUE
                                select x;
                var defs = (from x in listdef
                           where x.MODULE == ConstArray.STG_GEN
                           select x).ToList();
                var chs = from x in mdDt
                          where
                              x.MODULE != null &&
                              x.MODULE == ConstArray.CHN_NAME
                          from p in x.PARAM_VALUE
                          where p.PARAM != null && p.PARAM.Contains(ParamList.CHN_NAME)
                          select new { key = p.DT, value = p.VALUE };
                // //赋值
                Action<ModIndexModel> assign = null;
                assign = item =>
                {
                    var defsTemp = defs as IList<ParamModel> ?? defs.ToList();
                    var waveAmptream = defs.First(d => d.ORD == ParamList.WHITENOISE_AMPLITUDE);
                    var options = item.PARAM_VALUE.Where(v => v.PARAM.Contains(ParamList.WHITENOISE_GAIN));
                    waveAmptream.IPORT = "1";
                    foreach (var option in options)
                    {
                        var waveAmp = new ParamModel();
                        new DbHelper(null).CopyModel(waveAmp, waveAmptream);
                        waveAmp.IFKEY = option.IFKEY;
                        defsTemp.Add(waveAmp);
                    }
                };
                assign(mdDt.First(m => m.MODULE == ConstArray.STG_GEN));
                return new ProWhiteNoise(dataValue.ToList(), defs.ToList(), chs.ToList());
            }
            return null;
        }

        /// <summary>
        /// 路由模式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProRouteMode InlitRouteMode(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Within one module, value entries carry the bare parameter name and definition
            // entries the name prefixed with ConstArray.DotStr. This lookup finds the row holding
            // the route-mode value and the dotted definition; either may be null when absent.
            var dataValue = from x in mdDt
                            from p in x.PARAM_VALUE
                            where x.MODULE == ParamList.INSRC_MODULE && p.PARAM == ParamList.ROUTE_MODE
                            select x;

            var defs = from x in listdef
                       where x.MODULE == ParamList.INSRC_MODULE && x.PARAM == ConstArray.DotStr + ParamList.ROUTE_MODE
                       select x;
            return new ProRouteMode(dataValue.FirstOrDefault(), defs.FirstOrDefault());
        }


        /// <summary>
        /// 输入源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProInSrc InlitInSrc(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Input source uses the value entry whose DT, and the definition whose IFKEY, equals
            // ParamList.ONE; either may be null.
            var dataValue = from mod in mdDt
                            from pvl in mod.PARAM_VALUE
                            where mod.MODULE == ParamList.INSRC_MODULE && pvl.PARAM == ParamList.IN_SRC && pvl.DT == ParamList.ONE
                            select pvl;

            var defs = from x in listdef
                       where x.MODULE == ParamList.INSRC_MODULE && x.PARAM == ConstArray.DotStr + ParamList.IN_SRC && x.IFKEY == ParamList.ONE
                       select x;
            return new ProInSrc(dataValue.FirstOrDefault(), defs.FirstOrDefault());
        }

        /// <summary>
        /// 噪音源混合器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProInputMode InlitNoiseMux(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var dataValue = from mod in mdDt
                            from pvl in mod.PARAM_VALUE
                            where mod.MODULE == ParamList.NOISE_MUX_MODULE && pvl.PARAM == ParamList.NOISE_MUX
                            select pvl;

            var defs = from x in listdef
                       where x.MODULE == ParamList.NOISE_MUX_MODULE && x.PARAM == ConstArray.DotStr + ParamList.NOISE_MUX
                       select x;
            return new ProInputMode(dataValue.FirstOrDefault(), defs.FirstOrDefault());
        }


        /// <summary>
        /// Spdif模式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProSpdifMd InlitSpdifMd(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var dataValue = from mod in mdDt
                            from pvl in mod.PARAM_VALUE
                            where mod.MODULE == ParamList.SPDIF_MD_MODULE && pvl.PARAM == ParamList.SPDIF_MD
                            select pvl;

            var defs = from x in listdef
                       where x.MODULE == ParamList.SPDIF_MD_MODULE && x.PARAM == ConstArray.DotStr + ParamList.SPDIF_MD
                       select x;
            var dataValue1 = dataValue.FirstOrDefault();
            // The right entry below is a copy of the first value object, so dataValue1 keeps
            // DT "1". A missing SPDIF module throws here.
            dataValue1.DT = 1 + string.Empty;

            // SPDIF right
            var dataVal11 = from mod in mdDt
                            from pvl in mod.PARAM_VALUE
                            where mod.MODULE == ParamList.SPDIF_MD_MODULE && pvl.PARAM == ParamList.SPDIF_MD
                            select pvl;

            // DbHelper.CopyModel fills a new ParamModel from the same first value entry, whose DT
            // is already "1" because dataVal11 re-runs the same query and yields that object; the
            // copy's DT then becomes "2".
            var dataValue2 = new ParamModel();
            new DbHelper(null).CopyModel(dataValue2, dataVal11.FirstOrDefault());
            dataValue2.DT = 2 + string.Empty;

            var defs1 = from x in listdef
                        where x.MODULE == ParamList.SPDIF_MD_MODULE && x.PARAM == ConstArray.DotStr + ParamList.SPDIF_MD
                        select x;
            // Setting CHN on the first definition changes that shared object, so the definition
            // list passed to ProSpdifMd carries Resources.Right on its first entry.
            var defs2 = defs1.FirstOrDefault();
            if (defs2 != null)
            {
                defs2.CHN = Resources.Right;
            }
            // ProSpdifMd receives the left and right value entries, in that order, plus all SPDIF
            // definitions.
            return new ProSpdifMd(new List<ParamModel> { dataValue1, dataValue2 }, defs.ToList());
        }

        /// <summary>
        /// High Level模式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProHiLevel InlitHiLevel(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var dataValue = from mod in mdDt
                            from pvl in mod.PARAM_VALUE
                            where mod.MODULE == ParamList.HIGH_LEVEL_MD_MODULE && pvl.PARAM == ParamList.HIGH_MODE
                            select pvl;

            var defs = from x in listdef
                       where x.MODULE == ParamList.HIGH_LEVEL_MD_MODULE && x.PARAM == ConstArray.DotStr + ParamList.HIGH_MODE
                       select x;
            return new ProHiLevel(dataValue.FirstOrDefault(), defs.FirstOrDefault());
        }

        /// <summary>
        /// AUX
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ProAuxMd InlitAuxMode(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var dataValue = from mod in mdDt
                            from pvl in mod.PARAM_VALUE
                            where mod.MODULE == ParamList.AUX_MD_MODULE && pvl.PARAM == ParamList.AUX_MODE
                            select pvl;

            var defs = from x in listdef
                       where x.MODULE == ParamList.AUX_MD_MODULE && x.PARAM == ConstArray.DotStr + ParamList.AUX_MODE
                       select x;
            return new ProAuxMd(dataValue.FirstOrDefault(), defs.FirstOrDefault());
        }

        /// <summary>
        /// SrcMix
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProInSrcMix InlitSrcMix(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var dataValue = from mod in mdDt
                            from pvl in mod.PARAM_VALUE
                            where mod.MODULE == ParamList.SRC_MIX_MODULE && pvl.PARAM == ParamList.SRC_MIX1
                            select pvl;

            var defs = from x in listdef
                       where x.MODULE == ParamList.SRC_MIX_MODULE && x.PARAM == ConstArray.DotStr + ParamList.SRC_MIX1
                       select x;
            return new ProInSrcMix(dataValue.FirstOrDefault(), defs.FirstOrDefault());
        }

        /// <summary>
        /// InAndMix
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProInAndMix InlitInAndMix(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var dataValue = from mod in mdDt
                            from pvl in mod.PARAM_VALUE
                            where mod.MODULE == ParamList.MIX_MODULE && pvl.PARAM == ParamList.MIX_MD
                            select pvl;

            var defs = from x in listdef
                       where x.MODULE == ParamList.MIX_MODULE && x.PARAM == ConstArray.DotStr + ParamList.MIX_MD
                       select x;
            return new ProInAndMix(dataValue.FirstOrDefault(), defs.FirstOrDefault());
        }

        /// <summary>
        /// 输出模式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProOutMd> InlitOutMode(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // One ProOutMd per output-mode definition, keyed by IFKEY. Every entry shares the same
            // first OUT_MD value entry, or null when none exists.
            var defs = from x in listdef
                       where x.MODULE == ParamList.OUT_MODE_MODULE
                       select x;
            var dataValue = from mod in mdDt
                            from pvl in mod.PARAM_VALUE
                            where mod.MODULE == ParamList.OUT_MODE_MODULE && pvl.PARAM == ParamList.OUT_MD
                            select pvl;

            return defs.ToDictionary(item => item.IFKEY, item => new ProOutMd(dataValue.FirstOrDefault(), item));
        }

        /// <summary>
        /// 出示化模块名列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> InitiMdList(DevMess dm)
        {
            // Mute module names: the VMUTE, line and mic transmit-mute modules in every case, plus
            // the SW transmit-mute module when SPECIFIC_ITEM is "2" or the name equals the one
            // model string compared here.
            var list = new List<string>
            {
                ParamList.VMUTE,
                VoiceControlSystem.TransmitMute_LineModule,
                VoiceControlSystem.TransmitMute_MicModule
			};
			// amp类都要显示sw通道mute
            if(dm.DevRelInfo.Current_MD.SPECIFIC_ITEM == "2"
			|| dm.DevRelInfo.Current_MD.NAME=="DPA-6410") 
	        {
		        list.Add(VoiceControlSystem.TransmitMute_SW_Module);
	        }
            return list;
        }
        /// <summary>
        /// 根据不同的倍数来设置最后的倍数,DSP的数值有相同的基础，该基础保存的值是不同的
        /// ex.DSP-461只要求清一色返回1倍，DSP-460要求保存精确值
        /// </summary>
        /// <param name="value">保存的数值</param>
        /// <param name="symbol">基础值</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetValidValue(float value, string symbol)
        {
            // Example: with a symbol such as "-", the value 0.5 becomes "-0.5" and then -0.5; with
            // OPLUS, OMINUS or AMINUS the value is returned as given.
            switch (symbol)
            {
                case ConstDef.OPLUS:
                case ConstDef.OMINUS:
                case ConstDef.AMINUS:
                    return value;
                default:
                    // The number is written with the invariant culture and parsed back by
                    // float.Parse with the current culture. Text holding ConstDef.XTON has that
                    // marker and any "1*" removed first.
                    var valueString = value.ToString(CultureInfo.InvariantCulture);
                    //近似处理1×10-x 为10-x;
                    if (valueString.Contains(ConstDef.XTON))
                    {
                        valueString = valueString.Replace(ConstDef.XTON, string.Empty).Replace("1*", "");
                    }
                    // float.Parse throws FormatException when the symbol plus the number is not
                    // valid numeric text.
                    return float.Parse(symbol + valueString);
            }
        }

        /// <summary>
        /// 得到均衡模式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProEqMode> InlitEqModeList(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Equalizer-mode entries are those whose PARAM contains ConstArray.PRO followed by
            // ConstArray.EMode; they are keyed by IFKEY.
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ConstArray.PRO + ConstArray.EMode)
                    select x;
            return d.ToDictionary(item => item.IFKEY, item => new ProEqMode(item));
        }
        /// <summary>
        /// 音频检测
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProSignal_Presence> InitSignalPresence(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Signal-presence parameters contain ParamList.SP in PARAM; the result is keyed by
            // IPORT.
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ParamList.SP)
                    select x;
            // Every string contains the empty string, so this filter keeps every selected
            // parameter with a non-null DATATYPE and throws NullReferenceException for a null one.
            // The query is re-run by each foreach below.
            var mic1 = from x in d
                where (x.DATATYPE.Contains(ConstDef.Frac16) || x.DATATYPE.Contains(ConstDef.DFrac16) || x.DATATYPE.Contains(""))
                select x;
            var a = Enum.GetValues(typeof(ParamHelper.MicComboxModel));
            var data2 = Enum.GetNames(typeof(ParamHelper.MicComboxModel));
            for (int i = 0; i < data2.Count(); i++)
            {
                Enum.GetValues(typeof(ParamHelper.MicComboxModel)).SetValue(ParamHelper.RegularControl(1, Enum.GetName(typeof(ParamHelper.MicComboxModel), i), Convert.ToInt32(a.GetValue(i))), i);
            }
            foreach (var mic in mic1)
            {
                // LIMIT becomes the comma-joined underlying numbers of the MicComboxModel members,
                // in the value order Enum.GetValues returns; members valued 0, 1 and 2 give
                // "0,1,2" once the trailing comma is removed.
                mic.LIMIT = Enum.GetValues(typeof(ParamHelper.MicComboxModel)).OfType<ParamHelper.MicComboxModel>().Aggregate("", (current, m) => current + m.ToString("d") + ',');
                if (mic.LIMIT.EndsWith(","))
                {
                    mic.LIMIT = mic.LIMIT.Remove(mic.LIMIT.Length - 1);
                }
            }
            // Only the first selected parameter gets OTHER_DEF: a map from each member's number
            // text to its name, e.g. "0" to the name of the member valued 0.
            foreach (var mic in mic1)
            {
                mic.OTHER_DEF = Enum.GetValues(typeof(ParamHelper.MicComboxModel)).OfType<ParamHelper.MicComboxModel>().ToDictionary(m => m.ToString("d"), m => m.ToString());
                break;
            }
            return d.ToDictionary(item => item.IPORT, item => new ProSignal_Presence(item));
        }
        /// <summary>
        /// Phantom
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProPhantomPower> InitInputPower(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Phantom-power entries contain ParamList.mic in PARAM and are keyed by IPORT.
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ParamList.mic)
                    select x;
            return d.ToDictionary(item => item.IPORT, item => new ProPhantomPower(item));
        }
        /// <summary>
        /// Sensitivity
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProPhantomPower> InitSensitivity(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ParamList.SENSE)
                    select x;
            // Only the first sensitivity parameter on IPORT "1" gets a new LIMIT: the multiples of
            // three from 0 to 90 joined by commas ("0,3,6,...,90", 31 values). int.Parse throws
            // for a non-numeric IPORT reached before that match.
            foreach (var s in d.Where(x => x.PARAM != null && x.PARAM.Contains(ParamList.SENSE) && x.IPORT != null).Where(s => s.IPORT != null && int.Parse(s.IPORT) == 1))
            {
                s.LIMIT = Enumerable.Range(0, 91).Where(n => n % 3 == 0).Aggregate("", (current, n) => current + n + ',');
                if (s.LIMIT.EndsWith(","))
                {
                    s.LIMIT = s.LIMIT.Remove(s.LIMIT.Length - 1);
                }
                break;
            }
            return d.ToDictionary(item => item.IPORT, item => new ProPhantomPower(item));
        }

        /// <summary>
        /// Input Priority
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProPriority_Input> InitPriorityInput(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ParamList.Pi)
                    select x;
            return d.ToDictionary(item => item.IFKEY, item => new ProPriority_Input(item));
        }

        /// <summary>
        /// Input Priority Sel
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProPriority_Input> InitPriorityInput_Sel(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ParamList.Pi_Input)
                    select x;
            return d.ToDictionary(item => item.IFKEY, item => new ProPriority_Input(item));
        }
        /// <summary>
        /// Input Priority Param
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProPriority_Input_Param[]> InitPriorityInput_Param(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Priority-input parameters are grouped by IPORT, and each port maps to an array of
            // ProPriority_Input_Param built in list order.
            var d = from x in listdef
                    where x.PARAM != null && (x.PARAM.Contains(ParamList.Pi_Input_Param01) || x.PARAM.Contains(ParamList.Pi_Input_Param02))
                    group x by x.IPORT into g
                    select g;
            return d.Select((item => new { item.Key, V = item.Select(i => new ProPriority_Input_Param(i)).ToArray() })).ToDictionary(item => item.Key, item => item.V);
        }

        /// <summary>
        /// DSP-465 MAIN GAIN
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProGain InlitMainGain(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // Main gain uses the output-delay module name both as the module filter and as the
            // PARAM marker. ElementAt(0) throws ArgumentOutOfRangeException if that module is
            // absent.
            var mod = from x in mdDt
                      where x.MODULE == ParamList.OUT_DELAY_PARAM_ITEM
                      select x;
            var def = from x in listdef
                      where x.MODULE == ParamList.OUT_DELAY_PARAM_ITEM && x.PARAM != null && x.PARAM.Contains(ParamList.OUT_DELAY_PARAM_ITEM)
                      select x;

            return new ProGain(mod.ElementAt(0), def.ToList());
        }
        /// <summary>
        /// DSP-465 InModel
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProInputMode_460 InlitInputMode(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var mod = from x in mdDt
                      where x.MODULE == ParamList.IN_SRC_PARAM_ITEM
                      select x;
            var def = from x in listdef
                      where x.MODULE == ParamList.IN_SRC_PARAM_ITEM && x.PARAM != null && x.PARAM.Contains(ParamList.IN_SRC_PARAM_ITEM)
                      select x;

            return new ProInputMode_460(mod.ElementAt(0), def.ToList());
        }

        /// <summary>
        /// DSP-606/607LEVEL
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string,ProFeedBackLevel> InitFeedBackLevel(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ParamList.a)
                    select x;
            return d.ToDictionary(item => item.IFKEY, item => new ProFeedBackLevel(item));
        }

        /// <summary>
        /// DSP-606/607SWITCH
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProFeedBack> InitFeedBack(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ParamList.Opposite_Phase)
                    select x;
            return d.ToDictionary(item => item.IFKEY, item => new ProFeedBack(item));
        }
        /// <summary>
        /// Builds a switch from the first parameter named "." plus paramName; First throws
        /// InvalidOperationException when none exists. InlitDevMess calls it for both the input
        /// switch and the IO switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProSwitch InitInSwitch(List<ModIndexModel> mdDt, List<ParamModel> listdef, string paramName)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM == "." + paramName
                    select x;
            return new ProSwitch(d.First());
        }

        /// <summary>
        /// REM OUT and noise-source objects take every matching dotted parameter plus a new list
        /// holding all module rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProRemOut InitREMOUT(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM == "." + ParamList.REM_OUT
                    select x;
            return new ProRemOut(d.ToList(), mdDt.ToList());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProSelect InlitNoiseSource(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM == "." + ParamList.Noise_Source
                    select x;
            return new ProSelect(d.ToList(), mdDt.ToList());
        }

        /// <summary>
        /// Null when no work-mode module exists. Otherwise exactly one row and exactly one
        /// WORK_MODE or BACKUP definition must exist, so a device carrying both definitions throws
        /// InvalidOperationException at Single.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string,ProWorkMode> InlitWorkMode(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            if (mdDt.All(m => m.MODULE != VoiceControlSystem.WorkMode_Module))
            {
                return null;
            }
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.WorkMode_Module
                      select x;

            var def = from x in listdef
											where x.MODULE == VoiceControlSystem.WorkMode_Module 
												&& (x.PARAM == ConstArray.DotStr + ParamList.WORK_MODE||x.PARAM==ConstArray.DotStr+ParamList.BACKUP)
                      select x;
            ProWorkMode a = new ProWorkMode(mod.Single(), def.Single());
            return new Dictionary<string, ProWorkMode>() { { Resources.WorkMode, a } };
        }

        /// <summary>
        /// Depends on InlitWorkMode's result: a null mode list gives null. Otherwise the job module
        /// and its WORK_MODE_JOB definition must each appear exactly once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, WorkModeModel> InlitWorkModeJob(Dictionary<string, ProWorkMode> modeList, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            if (modeList == null)
            {
                return null;
            }
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.WorkMode_Job
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.WorkMode_Job
                      && x.PARAM != null && x.PARAM.Contains(ConstArray.DotStr + ParamList.WORK_MODE_JOB)
                      select x;
            WorkModeModel a = new WorkModeModel(mod.Single(), def.Single());
            return new Dictionary<string, WorkModeModel>() { { VoiceControlSystem.WorkMode_Job, a } };
        }


        /// <summary>
        /// DPA-6400 NoiseSwitch
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProSwitch> InlitNoiseSwitc(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // The noise switch requires exactly one module row and one NoiseSwitch definition;
            // Single throws otherwise.
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.NoiseSwitch_Module
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.NoiseSwitch_Module
                      && x.PARAM != null && x.PARAM.Contains(ConstArray.DotStr + ParamList.NoiseSwitch)
                      select x;
            return new Dictionary<string, ProSwitch>() { { ParamList.NoiseSwitch, new ProSwitch(def.Single(), mod.Single()) } };
        }
        /// <summary>
        /// One ProGPIO per CAM_CTRL value entry across all rows, keyed by its IFKEY parsed as an
        /// integer. Mod is the single GPIO module row and Param the single CAM_CTRL entry with the
        /// same IFKEY, so a repeated IFKEY throws InvalidOperationException or ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<int, ProGPIO> InitGPIO(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var gpio1 = from x in mdDt from pvl in x.PARAM_VALUE where pvl.PARAM == ParamList.CAM_CTRL select pvl;
            var gpio2 = from x in listdef where x.PARAM == ParamList.CAM_CTRL select x;
            var gpio = gpio1.ToDictionary(item => int.Parse(item.IFKEY), item => new ProGPIO
            {
                DEV_ID = item.DT,
                Mod = mdDt.Single(m => m.MODULE == ParamList.GPIO_MODULE),
                Param = gpio1.Single(a => a.IFKEY == item.IFKEY),
                Def = gpio2.SingleOrDefault()
            });
            return gpio;
        }
        /// <summary>
        /// Looks up the input mode whose key equals dm.SELECTED_DEVICE; a missing key yields a
        /// default KeyValuePair whose Value is null, and nothing further happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitCLPR(DevMess dm)
        {
            if (dm.InputMode != null)
            {
                var mode = dm.InputMode.SingleOrDefault(item => item.Key == dm.SELECTED_DEVICE);
                if (mode.Value != null)
                {
                    mode.Value.ValueTransformer.ChnData.Count(m => m.Value > ConstArray.IntList[4]);
                }
            }
        }
        /// <summary>
        /// 得到合成参数中所有通道的功能
        /// </summary>
        /// <param name="dm">设备对象</param>
        /// <returns>根据通道歌功能字符的通道功能列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<ChannelFunction> InitTotalChannelFunction(DevMess dm, DevRelatedInfo devRelated, string chan)
        {
            // Works on the current module's MOD rows that carry a CHN, not on mdDt. For each
            // parameter whose PARAM contains ConstArray.TranPsParamDef it records IFKEY, DT as
            // channel, row INDEX and the row's CHN_ID value; First throws if a row lacks CHN_ID.
            var allmod = from x in dm.DevRelInfo.Current_MD.MOD where x.CHN != null select x;

            // 1. 获取所有指标值及其对应的翻译
            var transParam = from x in allmod
                             from d in x.PARAM_VALUE
                             where d.PARAM != null && d.PARAM.Contains(ConstArray.TranPsParamDef)
                             select
                             new
                             {
                                 d.IFKEY,
                                 CHN = d.DT,
                                 ModIndex = x.INDEX,
                                 chnid = x.PARAM_VALUE.First(p => p.PARAM == ParamList.CHN_ID).VALUE,
                                 d.PARAM
                             };

            // 2. 获取所有翻译
            var trans = from x in transParam
                        from d in GlobalVariants.TransChannelDef
                        where Convert.ToString(d.Attributes[ConstDef.IfKey].Value) == x.IFKEY
                        select d;
            // trans holds the translation XML nodes whose IfKey attribute equals some recorded
            // IFKEY. The search below crosses every such node with every recorded parameter, so
            // each node is combined with all channels, not only the one whose IFKEY it matched.
            List<ChannelFunction> list = new List<ChannelFunction>();
            // 3. 组装
            var search = from item in trans
                         from item_1 in transParam
                         select
                         new
                         {
                             ChannelFunction = XmlHelper.GetChannelFunction(item, item_1.CHN),
                             Type = item.Attributes[ConstDef.Type].Value,
                             ModIndex = item_1.ModIndex,
                             ChannelID = item_1.chnid,
                             Function = item.InnerText,
                             item_1.PARAM,
                             item_1.CHN
                         };
            // Entries are merged on ChannelFunction plus ChannelID: the existing entry is replaced
            // by a new one whose Channel and Param append the new values. Example: function "5" on
            // channel "1" with PARAM "P", then on channel "2" with "Q", ends as Channel "1,2" and
            // Param "5-P,5-Q".
            foreach (var itemelem in search)
            {
                var channelFun = new ChannelFunction(
                        itemelem.ChannelFunction,
                        itemelem.Type,
                        itemelem.ModIndex,
                        itemelem.ChannelID,
                        itemelem.Function
                    );
                if (list.Any(p => ((p.ChannelFunction == itemelem.ChannelFunction) && (p.ChannelID == itemelem.ChannelID))))
                {
                    var item = list.Find(p => p.ChannelFunction == itemelem.ChannelFunction && p.ChannelID == itemelem.ChannelID);
                    channelFun.Channel = $"{item.Channel},{itemelem.CHN}";
                    channelFun.Param = $"{item.Param},{itemelem.ChannelFunction + "-" + itemelem.PARAM}";
                    list.Remove(item);
                }
                else
                {
                    channelFun.Channel = itemelem.CHN;
                    channelFun.Param = itemelem.ChannelFunction + "-" + itemelem.PARAM;
                }

                list.Add(channelFun);
            }
            // CF-1194

            int MainLength = 0;
            // These counters are used only by the type check below; for other types all five stay
            // 0.
            int MonPhaseLength = 0;
            int BCAXLength = 0;
            int BcAidLength = 0;
            int BcLength = 0;
            // For this interface type, each module index from "1" to "5" is measured by counting
            // neighbouring entries whose ChannelFunction numbers rise by exactly one, while a
            // single entry counts as 1. Example: functions 3, 4, 5, 7 give 2. Convert.ToInt32
            // throws FormatException for non-numeric ChannelFunction text.
            if (dm.DevRelInfo.TypeVal == DAP4205.Itfc.未知)
            {
                var itemOne = list.Where(p => p.ModIndex == "1").ToList();
                if (itemOne.Count == 0)
                {
                    MainLength = 0;
                }
                else if (itemOne.Count == 1)
                {
                    MainLength = 1;
                }
                else
                {
                    for (int i = 1; i < itemOne.Count; i++)
                    {
                        if (Convert.ToInt32(itemOne.ElementAt(i).ChannelFunction) - Convert.ToInt32(itemOne.ElementAt(i - 1).ChannelFunction) == 1)
                        {
                            MainLength += 1;
                        }
                    }
                }
                var itemTwo = list.Where(p => p.ModIndex == "2").ToList();
                if (itemTwo.Count == 0)
                {
                    MonPhaseLength = 0;
                }
                else if (itemTwo.Count == 1)
                {
                    MonPhaseLength = 1;
                }
                else
                {
                    for (int i = 1; i < itemTwo.Count; i++)
                    {
                        if (Convert.ToInt32(itemTwo.ElementAt(i).ChannelFunction) - Convert.ToInt32(itemTwo.ElementAt(i - 1).ChannelFunction) == 1)
                        {
                            MonPhaseLength += 1;
                        }
                    }
                }
                var itemThree = list.Where(p => p.ModIndex == "3").ToList();
                if (itemThree.Count == 0)
                {
                    BCAXLength = 0;
                }
                else if (itemThree.Count == 1)
                {
                    BCAXLength = 1;
                }
                else
                {
                    for (int i = 1; i < itemThree.Count; i++)
                    {
                        if (Convert.ToInt32(itemThree.ElementAt(i).ChannelFunction) - Convert.ToInt32(itemThree.ElementAt(i - 1).ChannelFunction) == 1)
                        {
                            BCAXLength += 1;
                        }
                    }
                }

                var itemFour = list.Where(p => p.ModIndex == "4").ToList();
                if (itemFour.Count == 0)
                {
                    BcAidLength = 0;
                }
                else if (itemFour.Count == 1)
                {
                    BcAidLength = 1;
                }
                else
                {
                    for (int i = 1; i < itemFour.Count; i++)
                    {
                        if (Convert.ToInt32(itemFour.ElementAt(i).ChannelFunction) - Convert.ToInt32(itemFour.ElementAt(i - 1).ChannelFunction) == 1)
                        {
                            BcAidLength += 1;
                        }
                    }
                }
                var itemFive = list.Where(p => p.ModIndex == "5").ToList();
                if (itemFive.Count == 0)
                {
                    BcLength = 0;
                }
                else if (itemFive.Count == 1)
                {
                    BcLength = 1;
                }
                else
                {
                    for (int i = 1; i < itemFive.Count; i++)
                    {
                        if (Convert.ToInt32(itemFive.ElementAt(i).ChannelFunction) - Convert.ToInt32(itemFive.ElementAt(i - 1).ChannelFunction) == 1)
                        {
                            BcLength += 1;
                        }
                    }
                }

                // A count from 1 to 95 sets the flag true; 0 or 96 to 111 sets it false; above 111
                // the flag is left unchanged. The same rule applies to all five flags.
                if (MainLength == 0)
                {
                    dm.High_Main = false;
                }
                else if (MainLength > 0 && MainLength <= 95)
                {
                    dm.High_Main = true;
                }
                else if (MainLength > 95 && MainLength <= 111)
                {
                    dm.High_Main = false;
                }



                if (MonPhaseLength == 0)
                {
                    dm.MonPhase = false;
                }
                else if (MonPhaseLength > 0 && MonPhaseLength <= 95)
                {
                    dm.MonPhase = true;
                }
                else if (MonPhaseLength > 95 && MonPhaseLength <= 111)
                {
                    dm.MonPhase = false;
                }



                if (BCAXLength == 0)
                {
                    dm.BCAX = false;
                }
                else if (BCAXLength > 0 && BCAXLength <= 95)
                {
                    dm.BCAX = true;
                }
                else if (BCAXLength > 95 && BCAXLength <= 111)
                {
                    dm.BCAX = false;
                }


                if (BcAidLength == 0)
                {
                    dm.BcAid = false;
                }
                else if (BcAidLength > 0 && BcAidLength <= 95)
                {
                    dm.BcAid = true;
                }
                else if (BcAidLength > 95 && BcAidLength <= 111)
                {
                    dm.BcAid = false;
                }


                if (BcLength == 0)
                {
                    dm.Bc = false;
                }
                else if (BcLength > 0 && BcLength <= 95)
                {
                    dm.Bc = true;
                }
                else if (BcLength > 95 && BcLength <= 111)
                {
                    dm.Bc = false;
                }
            }
            // Entries come back in insertion order, with each merged entry moved to the end of the
            // list.
            return list;
        }

        /// <summary>
        /// 得到用于状态同步所有的通道功能
        /// </summary>
        /// <param name="dm">设备对象</param>
        /// <returns>根据通道歌功能字符的通道功能列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, List<ChannelFunction>> InitChannelFunctionList(DevMess dm, DevRelatedInfo devRelated, string chan)
        {
            // An empty or whitespace chan is replaced by the first related device's ICH;
            // Related[0] throws ArgumentOutOfRangeException when there are no relations.
            if (string.IsNullOrWhiteSpace(chan))
            {
                chan = devRelated.Related[0].ICH;
            }

            // Both flags read dm.AllChannelFunctions, so InitTotalChannelFunction must run first.
            // atom4205 means no module-index "2" functions exist; atom4205Process means exactly
            // 211 exist for index "3".
            var atom4205 = (from x in dm.AllChannelFunctions where x.ModIndex == "2" select x).Count() == 0;
            var atom4205Process = (from x in dm.AllChannelFunctions where x.ModIndex == "3" select x).Count() == 211;

            // A row matches when its CHN equals ConstArray.AllChn and chan contains
            // ConstArray.OUT, or when chan lacks OUT and equals CHN followed by the row INDEX. For
            // the one model name compared here, with both flags set, the INDEX is left off.
            // Example: CHN "IN" with INDEX 3 matches chan "IN3".
            var total =
                 from x in dm.DevRelInfo.Current_MD.MOD
                 where x.CHN != null
                    && (x.CHN == ConstArray.AllChn && chan.Contains(ConstArray.OUT)
                    || x.CHN + ((dm.DevRelInfo.Current_MD.NAME == "DAP-4205" && atom4205 && atom4205Process) ? "" : x.INDEX.ToString()) == chan && !chan.Contains(ConstArray.OUT))
                 select x;

            /************导出和导入配置文件时生效************/
            var outAll = chan.Contains(ConstArray.OUT);
            // A chan that contains OUT and is at most five characters long narrows the rows to the
            // AllChn rows only.
            var oneIO = chan.Length <= 5;
            if (outAll && oneIO)
            {
                total = from x in dm.DevRelInfo.Current_MD.MOD where x.CHN != null && x.CHN == ConstArray.AllChn select x;
            }


            // 1. 获取所有指标值及其对应的翻译
            var transParamList = from x in total
                                 from d in x.PARAM_VALUE
                                 where d.PARAM != null
                                 && d.PARAM.Contains(ConstArray.TranPsParamDef)
                                 && x.MODULE != null
                                 && !x.MODULE.Contains("MIXER_VOLUME")
                                 select
                                 new
                                 {
                                     d.IFKEY,
                                     CHN = d.DT,
                                     ModIndex = x.INDEX,
                                     ChnName = x.PARAM_VALUE.First(p => p.PARAM == ParamList.CHN_ID).VALUE,
                                     x.MODULE
                                 };

            // Virtual channel rows (CHN null, MODULE containing Resources.VChannelName) are all
            // taken for a longer OUT chan. For a chan without OUT they are picked by INDEX, taken
            // as chan minus its first two characters, e.g. "CH12" gives 12. Convert.ToInt32 throws
            // for a non-numeric remainder, and a null MODULE on a CHN-less row throws at Contains.
            var transParamList1 = from x in dm.DevRelInfo.Current_MD.MOD
                                  where (x.CHN == null && x.MODULE.Contains(Resources.VChannelName) && (chan.Contains(ConstArray.OUT)) && !oneIO)
                                  || (x.CHN == null && x.MODULE.Contains(Resources.VChannelName) && x.INDEX == Convert.ToInt32(chan.Remove(0, 2))
                                  && !chan.Contains(ConstArray.OUT))
                                  select x;


            // Every virtual row is crossed with every mixer definition node; each pair takes the
            // node's Item attribute as IFKEY and "-1" as CHN.
            var transParamList2 = from x in transParamList1
                                  from d in GlobalVariants.MixerDef
                                  select
                                  new
                                  {
                                      IFKEY = d.Attributes[ConstDef.Item].Value,
                                      CHN = "-1",
                                      ModIndex = x.INDEX,
                                      ChnName = x.PARAM_VALUE.First(p => p.PARAM == ParamList.CHN_ID).VALUE,
                                      x.MODULE
                                  };

            // Both sequences project the same anonymous type, so Union removes entries equal in
            // all five properties.
            var transParamList3 = transParamList.Union(transParamList2);

            // 2. 获取所有翻译
            var trans = from x in transParamList3
                        from d in GlobalVariants.TransChannelDef
                        where Convert.ToString(d.Attributes[ConstDef.IfKey].Value) == x.IFKEY
                        select d;
            var task = new List<ChannelFunction>();
            // 3. 组装
            var search = from item in trans
                         from item_1 in transParamList3
                         select
                         new
                         {
                             ChannelFunction = XmlHelper.GetChannelFunction(item, item_1.CHN),
                             Type = item.Attributes[ConstDef.Type].Value,
                             item_1.ModIndex,
                             item_1.ChnName,
                             Function = item.InnerText,
                             item_1.CHN,
                             item_1.MODULE
                         };
            // Same merge as in InitTotalChannelFunction, keyed by ChannelFunction and channel
            // name, with the module name in Param instead of the parameter name.
            foreach (var elem in search)
            {
                var channelFun = new ChannelFunction(
                        elem.ChannelFunction,
                        elem.Type,
                        elem.ModIndex,
                        elem.ChnName,
                        elem.Function
                    );

                if (task.Any(p => ((p.ChannelFunction == elem.ChannelFunction) && (p.ChannelID == elem.ChnName))))
                {
                    var item = task.Find(p => p.ChannelFunction == elem.ChannelFunction && p.ChannelID == elem.ChnName);
                    channelFun.Channel = $"{item.Channel},{elem.CHN}";
                    channelFun.Param = $"{item.Param},{elem.ChannelFunction + "-" + elem.MODULE}";
                    task.Remove(item);
                }
                else
                {
                    channelFun.Channel = elem.CHN;
                    channelFun.Param = elem.ChannelFunction + "-" + elem.MODULE;
                }
                task.Add(channelFun);
            }

            // Entries whose ChannelFunction text contains "-1-10" are dropped before grouping.
            task = task.Where(p => p.ChannelFunction.IndexOf("-1-10", StringComparison.Ordinal) == -1).ToList();
            dm.High_Main = false;
            dm.MonPhase = false;
            dm.BCAX = false;
            dm.BcAid = false;
            dm.Bc = false;
            // One list per ChannelID, in the order entries remain in task.
            return task.GroupBy(item => item.ChannelID).ToDictionary(item => item.Key, item => item.ToList());
        }

        /// <summary>
        /// DSP-460预设锁定
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProPresetLockParam InitPresetLockParam(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var mod = from x in mdDt
                      where x.MODULE == VoiceControlSystem.PresetLockParam_Module
                      select x;

            var def = from x in listdef
                      where x.MODULE == VoiceControlSystem.PresetLockParam_Module
                      && x.PARAM != null && x.PARAM.Contains(ParamList._17)
                      select x;

            // SingleOrDefault throws if the preset-lock module appears twice. When it exists,
            // exactly one definition containing ParamList._17 must exist, or Single throws.
            if (mod.SingleOrDefault() != null)
            {
                return new ProPresetLockParam(mod.Single(), def.Single());
            }
            return null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitDeq(DevMess devMess, List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            // The three listed Devid members skip all DEQ setup. Enum.Parse throws for names not
            // in DevInterface.Devid.
            var devid = (DevInterface.Devid)Enum.Parse(typeof(DevInterface.Devid), devMess.DevRelInfo.Current_MD.NAME.Replace("-", string.Empty));
            if (devid == DevInterface.Devid.DSP603 || devid == DevInterface.Devid.DSP604H || devid == DevInterface.Devid.DSP802)
            {
                return;
            }
            var eqs = INITDEQ(mdDt, listdef.ToList(), devMess, ParamList.DEQ);
            // Deq is assigned only when entries exist, so an empty result leaves the incoming
            // value in place.
            if (eqs.Any())
            {
                devMess.Deq = eqs.ToDictionary(item => item.ModIndex, item => item);
            }
            #region [DAP-9211]DEQ
            var eqs1 = INITNewDEQ1(mdDt, listdef.ToList(), devMess, ParamList.STAGE_PARAMS);
            // Both stage dictionaries are assigned even when empty, keyed by the negated MODIDX,
            // so MODIDX 3 becomes key -3; duplicate MODIDX values throw ArgumentException.
            devMess.Deq_1 = eqs1.ToDictionary(item => -item.MODIDX, item => item);
            #endregion

            #region [DAP-9211]STAGE_PARAMS
            var eqs2 = INITNewDEQ2(mdDt, listdef.ToList(), devMess, ParamList.STAGE_PARAMS_TEST);
            devMess.Deq_2 = eqs2.ToDictionary(item => -item.MODIDX, item => item);
            #endregion
        }

        /// <summary>
        /// 数据均衡段变化模块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, ProInSrc> InlitDeq_Section_Ctrl(List<ModIndexModel> mdDt, List<ParamModel> listdef)
        {
            var d = from x in listdef
                    where x.PARAM != null && x.PARAM.Contains(ParamList._29)
                    select x;
            return d.ToDictionary(item => item.IFKEY, item => new ProInSrc(item));
        }

        /// <summary>
        /// 得到虚拟通道名称
        /// </summary>
        /// <param name="listdef">所有模块指标值面定义</param>
        /// <param name="module">模块名</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, string> InlitVirtualChannels(List<ParamModel> listdef, string module)
        {
            // A null module gives null. Otherwise the result maps MODULE plus IFKEY to the entry
            // VALUE, e.g. module "V" with IFKEY "2" gives key "V2". Only entries with an IFKEY
            // reach the dictionary, and a repeated key throws ArgumentException.
            if (module != null)
            {
                // 获取所有虚拟通道名称
                var dr = from d in listdef
						where d.MODULE == module && ((d.PARAM == ParamList.CHN_NAME && d.IFKEY != null) || (d.PARAM == ConstArray.DotStr + ParamList.CHN_NAME && d.IPORT != null && d.IFKEY == null))
                         select d;
                return (from drItem in dr where drItem.IFKEY != null select drItem).ToDictionary(
                    item => item.MODULE + item.IFKEY, item => item.VALUE);
            }
            return null;
        }


        /// <summary>
        /// 得到设备名称
        /// </summary>
        /// <param name="dm"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitDevName(DevMess dm, List<ParamModel> listdef)
        {
            var d = (from x in listdef
                     where (x.MODULE == ConstArray.DevInfo && x.PARAM != null && x.PARAM.Contains(ParamList.DevName_H))
                     select x).ToArray();


            // Takes the first matching device-info entry; the name is empty text rather than null
            // when none exists.
            if (d.Count() > 0)
            {
                ParamModel paramItem=d[0];
                dm.SELECTED_DEV_DEVICE = paramItem.VALUE;
            }
            else
            {
                dm.SELECTED_DEV_DEVICE = "";
            }
        }
        /// <summary>
        /// 得到厂家名称
        /// </summary>
        /// <param name="dm"></param>
        /// <param name="listdef"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InlitFactoryName(DevMess dm, List<ParamModel> listdef)
        {
            var d = (from x in listdef
                     where (x.MODULE == ConstArray.DevInfo && x.PARAM != null && x.PARAM.Contains(ParamList.Fact_H))
                     select x).ToArray();

            // Same rule as InlitDevName, with the factory marker ParamList.Fact_H.
            if (d.Count() > 0)
            {
                ParamModel paramItem = d[0];
                dm.SELECTED_FACT_DEVICE = paramItem.VALUE;
            }
            else
            {
                dm.SELECTED_FACT_DEVICE = "";
            }
        }


        /// <summary>
        /// 码通道所需显示的模块索引
        /// </summary>
        /// <param name="mdDt">设备的所有模块</param>
        /// <param name="channel">如果当前符合哪个类别的名称就要输出对应的索引</param>
        /// <returns>如果当前符合哪个类别的名称就要输出对应的索引</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> GetModules(List<ModIndexModel> mdDt, string channel)
        {
            // Lists the INDEX text of every row whose CHN contains channel, leaving out index 0.
            // Example: rows with CHN "IN" and INDEX 0, 1 and 2, with channel "IN", give "1" and
            // "2".
            var modules = from module in mdDt
                          where module.CHN != null && module.CHN.Contains(channel)
                          select module;
            return modules.Where(item => item.INDEX != 0).Select(item => item.INDEX.ToString()).ToList();
        }

    }
}
