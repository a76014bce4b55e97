/*
 * Maps device parameter values to string-producing handlers through three lookup tables filled
 * once in the static constructor. RuleMaps is keyed by the value's runtime Type, ModuleMaps by
 * Enum_AM_FUN and FunIndexMaps by CFunIndex. Every handler has the shape (DevRelatedInfo, object)
 * -> string, so one delegate type serves all three tables and many Type keys can share
 * GetModuleDataForDefaultRule. DataProces, AddFrameToQueue, AddFrameForObject and BuildFrame take
 * the same device context together with a value, a key enum or a DataFrame.
 */
using ClassLibrary1;
using DevOperate;
using DevOperate.数据结构模型;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Mconsole.Commom.ClassGroup;
using DevOperat;
using static Mconsole.Framework.StringToUnicode;

namespace Mconsole.Commom.Communication
{
    public partial class WebFrameBuild
    {
        /// <summary>
        /// Runs once, before the first static member use or instance creation, so the tables exist
        /// before any lookup; if it throws, every later use of the type fails with
        /// TypeInitializationException.
        /// </summary>
        static WebFrameBuild()
        {
            // Holds 29 entries, 18 of them sharing GetModuleDataForDefaultRule. Type keys match
            // only the exact listed type, not subclasses, and the namespace-qualified keys pin the
            // type from that namespace. The indexer initializer assigns rather than adds, so a
            // repeated key silently keeps the last handler instead of throwing.
            RuleMaps = new Dictionary<Type, Func<DevRelatedInfo, object, string>>
            {
                [typeof(ProInputMode)] = GetModuleDataForDefaultRule,
                [typeof(ProPriority_Input)] = GetModuleDataForDefaultRule,
                [typeof(ProSineWave)] = GetSineWave,
                [typeof(ProPinkNoise)] = GetPinkNoise,
                [typeof(ProWhiteNoise)] = GetWhiteNoise,
                [typeof(ProWorkMode)] = GetModuleDataForDefaultRule,
                [typeof(ProPhantomPower)] = GetSensivitity,
                [typeof(ProGain)] = GetModuleDataForDefaultRule,
                [typeof(ProGainLimit)] = GetModuleDataForDefaultRule,
                [typeof(ProDelay)] = GetModuleDataForDefaultRule,
                [typeof(ProChanel_Name_Set)] = GetModuleDataForDefaultRule,
                [typeof(ProPeq)] = GetModuleDataForDefaultRule,
                [typeof(ProHlpf)] = GetModuleDataForDefaultRule,
                [typeof(ProDeq)] = GetModuleDataForDefaultRule,
                [typeof(ProBypass)] = GetModuleDataForDefaultRule,
                [typeof(ProRmsDrc)] = GetModuleDataForDefaultRule,
                [typeof(ProPeakDrc)] = GetModuleDataForDefaultRule,
                [typeof(ProMixer)] = GetModuleDataForDefaultRule,
                [typeof(ProSource)] = GetModuleDataForDefaultRule,
                [typeof(ProAMPOutMode)] = GetModuleDataForDefaultRule,
                [typeof(ProSPEAKER_PRESET_NAME)] = GetModuleDataForDefaultRule,
                [typeof(ProSpeaker_Preset_Lock_Flag)] = GetModuleDataForDefaultRule,
                [typeof(ProChannelAMPSel)] = GetChannelAMPSelect,
                [typeof(ProChanAMPInfo)] = GetProChanAMPParam,
                [typeof(ProDevName)] = GetDeviceInfo,
                [typeof(ProFactoryName)] = GetDeviceInfo,
                [typeof(DevOperate.数据结构模型.ChannelLinkImmediateEffect)] = GetLinkChannel,
                [typeof(Dictionary<int, DevOperate.ChannelLinkParameterReaderAndWrite>)] = GetLinkListParam,
                [typeof(DevOperat.ChanAMPInfo)] = GetChanAMPInfo,
            };
            // Two entries; an Enum_AM_FUN value not listed has no handler, and indexing a missing
            // key throws KeyNotFoundException while TryGetValue returns false.
            ModuleMaps = new Dictionary<Enum_AM_FUN, Func<DevRelatedInfo, object, string>>
            {
                [Enum_AM_FUN.RELAY_MODEL] = GetRELAYModel,
                [Enum_AM_FUN.MAIN_GAIN] = GetMainGain,
            };
            // Eleven status and amplifier readings, each CFunIndex key with its own handler.
            FunIndexMaps = new Dictionary<CFunIndex, Func<DevRelatedInfo, object, string>>
            {
                [CFunIndex.DEVICE_STATUS] = GetDeviceStatus,
                [CFunIndex.DEVICE_INIT_STATUS] = GetDeviceInitStatus,
                [CFunIndex.DEVICE_MARK] = GetDEVICE_MARK,
                [CFunIndex.IMPEDANCE] = GetIMPEDANCE,
                [CFunIndex.MATCH_STATUS] = GetMatchStatus,
                [CFunIndex.AMP_PROTECT] = GetAMPProtect,
                [CFunIndex.AMP_VIRTUAL_VI] = GetAMPVirtual_VI,
                [CFunIndex.AMP_TEMP] = GetAMPTEMP,
                [CFunIndex.AMP_DEVICE_GAIN] = GetAMPDeviceGain,
                [CFunIndex.AMP_SENSITIVITY] = GetAMPSensitivity,
                [CFunIndex.AMP_V_I_P] = GetAPM_V_I_P,
            };
        }

        /// <summary>
        /// Chosen at compile time for a CFunIndex argument, while an Enum_AM_FUN argument picks the
        /// next overload; these match the key types of FunIndexMaps and ModuleMaps.
        /// </summary>
        public static void DataProces(DevRelatedInfo devRelated, object data, CFunIndex funIndex)
        {


        }
        public static void DataProces(DevRelatedInfo devRelated, object data, Enum_AM_FUN module)
        {

        }

        public static void AddFrameToQueue(DevRelatedInfo devRelated, DataFrame data) 
        {

        }
        /// <summary>
        /// A value whose static type is string binds to the string overload below; the same string
        /// held in an object variable binds here.
        /// </summary>
        public static void AddFrameForObject(DevRelatedInfo devRelated, object obj)
        {

        }

        public static void AddFrameForObject(DevRelatedInfo devRelated, string str)
        {

        }
        public static DataFrame BuildFrame(DevRelatedInfo devRelated, object data, CFunIndex funIndex)
        {
            return null;
        }
        /// <summary>
        /// Shared handler for 18 RuleMaps types; data arrives as object, so value types come in
        /// boxed and must be cast before their members can be read.
        /// </summary>
        public static string GetModuleDataForDefaultRule(DevRelatedInfo devRelated, object data)
        {
            return null;
        }

        /// <summary>
        /// Registered for both ProDevName and ProFactoryName.
        /// </summary>
        public static string GetDeviceInfo(DevRelatedInfo devRelated, object data)
        {
            return null;
        }

        /// <summary>
        /// Private, yet any code reading RuleMaps with the ChannelLinkImmediateEffect key gets a
        /// delegate to it.
        /// </summary>
        private static string GetLinkChannel(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        public static string GetLinkParam(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// Registered for the closed type Dictionary&lt;int,
        /// ChannelLinkParameterReaderAndWrite&gt;; a dictionary with other type arguments is a
        /// different key and finds no handler.
        /// </summary>
        public static string GetLinkListParam(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// Handler for ProChannelAMPSel values.
        /// </summary>
        private static string GetChannelAMPSelect(DevRelatedInfo devRelated, object data)
        {
            return null;
        }

        /// <summary>
        /// Handler for ProChanAMPInfo, a separate key from DevOperat.ChanAMPInfo, which maps to
        /// GetChanAMPInfo.
        /// </summary>
        private static string GetProChanAMPParam(DevRelatedInfo devRelated, object data)
        {
            return null;
        }

        /// <summary>
        /// Registered for ProPhantomPower instead of the default rule.
        /// </summary>
        private static string GetSensivitity(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// Registered for DevOperat.ChanAMPInfo.
        /// </summary>
        public static string GetChanAMPInfo(DevRelatedInfo devRelated, object data)
        {
            return null;
        }


        /// <summary>
        /// Handler for ProSineWave values.
        /// </summary>
        private static string GetSineWave(DevRelatedInfo devRelated, object data)
        {
            return null;
        }

        /// <summary>
        /// Handler for ProPinkNoise values.
        /// </summary>
        private static string GetPinkNoise(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// Handler for ProWhiteNoise values.
        /// </summary>
        private static string GetWhiteNoise(DevRelatedInfo devRelated, object data) 
        {
            return null;
        }
        /// <summary>
        /// ModuleMaps handler for Enum_AM_FUN.RELAY_MODEL.
        /// </summary>
        private static string GetRELAYModel(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// ModuleMaps handler for Enum_AM_FUN.MAIN_GAIN.
        /// </summary>
        private static string GetMainGain(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.AMP_V_I_P.
        /// </summary>
        private static string GetAPM_V_I_P(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.DEVICE_STATUS.
        /// </summary>
        private static string GetDeviceStatus(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.DEVICE_INIT_STATUS.
        /// </summary>
        private static string GetDeviceInitStatus(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.DEVICE_MARK.
        /// </summary>
        private static string GetDEVICE_MARK(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.IMPEDANCE.
        /// </summary>
        private static string GetIMPEDANCE(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.MATCH_STATUS.
        /// </summary>
        private static string GetMatchStatus(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.AMP_PROTECT.
        /// </summary>
        private static string GetAMPProtect(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.AMP_VIRTUAL_VI.
        /// </summary>
        private static string GetAMPVirtual_VI(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.AMP_TEMP.
        /// </summary>
        private static string GetAMPTEMP(DevRelatedInfo devRelated, object data) 
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.AMP_DEVICE_GAIN.
        /// </summary>
        private static string GetAMPDeviceGain(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        /// <summary>
        /// FunIndexMaps handler for CFunIndex.AMP_SENSITIVITY.
        /// </summary>
        private static string GetAMPSensitivity(DevRelatedInfo devRelated, object data)
        {
            return null;
        }
        public void test() 
        {

        }
    }
}
