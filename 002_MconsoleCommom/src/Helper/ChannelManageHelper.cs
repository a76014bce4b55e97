/*
 * Turns a channel-configuration byte into its label and into an integer pair, reading the config
 * list for the current project's type, and resets a DevMess for a DevRelatedInfo. GetChannelNum
 * builds on GetChannelStr, and every lookup reads DevBus.Inst.Sn.ProjectId, so the current project
 * must be set first.
 */
using DevOperate;
using DevOperate.CusModels;
using DevOperate.ModelInfo;
using DevOperate.ProBase;
using Mconsole.Commom.Models;
using MControl.Sales.StorageHelp.MachineHelper;
using MTLibs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Helper
{
    public class ChannelManageHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<byte, string> GetChannelConfigDictForVersion(byte Version)
        {
            // Above 100 the page is found by project type alone; otherwise the version is passed
            // too. Each Name is read as base 2, so "00000101" becomes key 5, and two Names giving
            // the same byte make ToDictionary throw.
            if (Version > 100)
            {
                var CurType = DevProTypesMag.Inst.GetLogPageByStr(DevProTypesMag.Inst.GetCurDevProType(DevBus.Inst.Sn.ProjectId));
                var lst = CurType.ChannelConfigs;
                return lst.ToDictionary(k => Convert.ToByte(k.Name, 2), v => v.Value);
            }
            else
            {

                var CurType = DevProTypesMag.Inst.GetLogPageByStr(DevProTypesMag.Inst.GetCurDevProType(DevBus.Inst.Sn.ProjectId), Version);
                var lst = CurType.ChannelConfigs;
                return lst.ToDictionary(k => Convert.ToByte(k.Name, 2), v => v.Value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetChannelStr(byte channelConfig, byte Version)
        {
            if (Version > 100)
            {
                var CurType = DevProTypesMag.Inst.GetLogPageByStr(DevProTypesMag.Inst.GetCurDevProType(DevBus.Inst.Sn.ProjectId));
                var lst = CurType.ChannelConfigs;
                // Value of the first config whose binary Name equals channelConfig, or "" when
                // none matches.
                return lst.Where(w => Convert.ToByte(w.Name, 2) == channelConfig).FirstOrDefault()?.Value ?? "";
            }
            else
            {
                var CurType = DevProTypesMag.Inst.GetLogPageByStr(DevProTypesMag.Inst.GetCurDevProType(DevBus.Inst.Sn.ProjectId), Version);
                var lst = CurType.ChannelConfigs;
                return lst.Where(w => Convert.ToByte(w.Name, 2) == channelConfig).FirstOrDefault()?.Value ?? "";
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tuple<int, int> GetChannelNum(byte channelConfig, byte Version)
        {
            // Version 100 takes the else branch here, while GetChannelStr treats 100 as versioned.
            if (Version <100)
            {

                var Str = GetChannelStr(channelConfig, Version);
                if (Str == "")
                {
                    return new Tuple<int, int>(0, 0);
                }
                // Checked before the fallback, which reads only one character and would turn a
                // "10路" label into 1.
                if (Str.IndexOf("10路") >= 0)
                {
                    return new Tuple<int, int>(10, 2);
                }
                // A label starting with "4" gives (4, 2).
                return new Tuple<int, int>(GetChannelStr(channelConfig, Version).Substring(0, 1).ParseToInt(), 2);
            }
            else
            {
                var CurDevProType = DevProTypesMag.Inst.GetCurDevProType(DevBus.Inst.Sn.ProjectId);
                // This project type takes the pair from the In and Out of its DevBus.Inst.SnList
                // entry, ignoring channelConfig.
                if (CurDevProType == "CM-XMX")
                {
                    return new Tuple<int, int>(DevBus.Inst.SnList[DevBus.Inst.Sn.ProjectId].Type.In, DevBus.Inst.SnList[DevBus.Inst.Sn.ProjectId].Type.Out);
                }else
                {
                    var Str = GetChannelStr(channelConfig, Version);
                    if (Str == "")
                    {
                        return new Tuple<int, int>(0, 0);
                    }
                    if (Str.IndexOf("10路") >= 0)
                    {
                        return new Tuple<int, int>(10, 2);
                    }
                    return new Tuple<int, int>(GetChannelStr(channelConfig, Version).Substring(0, 1).ParseToInt(), 2);
                }
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReSetCurDeviceMess(Action<string> HomePageDispose)
        {
            //获取当前页面的设备信息
            var DevProType = DevProTypesMag.Inst.GetEnumDevProType(DevProTypesMag.Inst.GetCurDevProType(DevBus.Inst.Sn.ProjectId));
            // HardReadOnly is the version GetRemainProPath uses together with the enum type; only
            // Item1 of the result reaches the callback.
            var DevVersion = DevBus.Inst.SnList[DevBus.Inst.Sn.ProjectId].HardReadOnly;
            var ProPath = DevSelectHelper.Inst.GetRemainProPath(DevVersion, DevProType);
            HomePageDispose(ProPath.Item1);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitDevMess(DevMess dm, DevRelatedInfo rel)
        {
            // Blanks the first slot holding rel.PcName in each mixer array of the chosen mode,
            // keeping array lengths. Any exception, such as an index out of range, is swallowed so
            // the resets below still run.
            try
            {
                var devModule = dm.DevMods[rel.DevMod];
                var modIndex = devModule.Mod[rel.MixCurIndex];
                if (modIndex.InLineMixer.Any(a => a == rel.PcName))
                {
                    modIndex.InLineMixer[modIndex.InLineMixer.IndexOf(rel.PcName)] = "";
                }
                if (modIndex.OutLineMixer.Any(a => a == rel.PcName))
                {
                    modIndex.OutLineMixer[modIndex.OutLineMixer.IndexOf(rel.PcName)] = "";
                }
            }
            catch (Exception)
            {
            }
            dm.Hardwares.ZRadar.Parameter.During = 600;
            dm.Hardwares.ZRadar.Parameter.Power = 2;

            dm.SysParams.Cx30Paths = new List<Tuple<string, int, string>>();
            // PWM_HEAT is touched only when the runtime type of Hardwares declares that property.
            if (dm.Hardwares.GetType().GetProperty("PWM_HEAT") != null)
            {
                dm.Hardwares.PWM_HEAT.DestLimit = -1;
                dm.Hardwares.HeatEnable = false;
            }
            dm.SceneConfigs.Type9 = "";

            // Module 0 gets two fresh modes, the first with input slot 0 set to "未知".
            var temp = new ModIndexModel[] { new ModIndexModel(), new ModIndexModel() };
            temp[0].InLineMixer[0] = "未知";
            dm.DevMods[0].Mod = temp;

            // Counts are the work model's values plus one, e.g. OutNumValue 3 gives Out 4.
            var Out = rel.GetWorkModel().OutNumValue + 1;
            var In = rel.GetWorkModel().InNumValue + 1;

            for (int i = 0; i < dm.DevMods.Length; i++)
            {
                var curDevMod = dm.DevMods[i];
                // Modes with an empty ModName are dropped, then each remaining Idd is recomputed
                // from rel's bounds and these counts.
                curDevMod.Mod = curDevMod.Mod.Where(f => f.ModName != "").ToArray();
                foreach (var item in curDevMod.Mod)
                {
                    item.Idd = Mconsole.Commom.Models.Function.MinusMod(rel.MinIn, rel.MinOut, rel.MaxIn, rel.MaxOut, item.Idd, In, Out);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool GetRemoveWorkMode(ModIndexModel modIndex, int In, int Out)
        {
            // True only when both mixer arrays have exactly In and Out entries.
            return modIndex.InLineMixer.Length == In && modIndex.OutLineMixer.Length == Out;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool GetRemoveMixerItem(ModIndexModel modIndex, int In, int Out)
        {
            var inIndex = modIndex.InLineSound.ToList().FindIndex(f => f.Contains("Inline"));
            var outIndex = modIndex.OutLineSound.ToList().FindIndex(f => f.Contains("Outline"));
            // A marker missing from the array gives -1 and passes; with In 4, an "Inline" entry at
            // index 4 or later returns false.
            if (inIndex >= In) return false;
            if (outIndex >= Out) return false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChannelManageHelper()
        {
        }
    }
}
