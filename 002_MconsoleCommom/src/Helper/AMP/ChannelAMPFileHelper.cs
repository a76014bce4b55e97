using DevOperat;
using DevOperate;
using Newtonsoft.Json;
using System;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mconsole.Commom.Helper.AMP
{
    public class ChannelAMPFileHelper
    {
        /// <summary>
        /// 通道增益文件导出
        /// </summary>
        public static bool ChannelAMPDataExport(DevRelatedInfo devRelated, List<ChanAMPInfo> ampData, string path)
        {
            try
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(ampData, Formatting.Indented));
                return true;
            }
            catch (Exception ex)
            {
                AppHelper.LogHelper.Info.AddLogStr(ex, AppHelper.LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// 频段f3701导出
        /// </summary>
        public static bool ChannelAMPDataExport_V2(DevRelatedInfo devRelated, List<ChanAMPInfo> ampData, string path)
        {
            try
            {
                // 每通道：灵敏度档位的使能位(Sense)与每种负载方式的阻抗、功率
                var channels = ampData.Select(a => new
                {
                    a.Index,
                    a.No,
                    a.Name,
                    a.AMPGain,
                    a.DSPHiddenGain,
                    a.Enable,
                    Sense = (a.SensitivityValue ?? new int[0]).Select((v, i) => v != 0 ? 1 << i : 0).Sum(),
                    SenseCount = a.SensitivityValue?.Length ?? 0,
                    Impedances = a.Impedances.Select(p => new { p.UType, p.ImpedanceLimit, p.PowerUpper, p.VoltageUpper, p.CurrentUpper, p.IsSelect })
                });
                File.WriteAllText(path, JsonConvert.SerializeObject(new { Version = 2, Channels = channels }, Formatting.Indented));
                return true;
            }
            catch (Exception ex)
            {
                AppHelper.LogHelper.Info.AddLogStr(ex, AppHelper.LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// 通道增益参数导入
        /// </summary>
        public static void ChannelAMPDataImport(DevRelatedInfo devRelated, List<ChanAMPInfo> ampModel, string path)
        {
            // 按通道号(Index)把文件中的值写入设备的通道增益
            var settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
            foreach (JObject item in JArray.Parse(File.ReadAllText(path)))
            {
                var target = ampModel.FirstOrDefault(p => p.Index == (byte)item["Index"]);
                if (target != null)
                    JsonConvert.PopulateObject(item.ToString(), target, settings);
            }
        }

        /// <summary>
        /// 双频/多频段f3709文件导入
        /// </summary>
        public static List<ChanAMPInfo> ChannelAMPDataImport_V2(DevRelatedInfo devRelated, string path)
        {
            dynamic file = JsonConvert.DeserializeObject(File.ReadAllText(path));
            var list = new List<ChanAMPInfo>();
            foreach (dynamic ch in file.Channels)
            {
                var info = new ChanAMPInfo
                {
                    Index = ch.Index,
                    No = ch.No,
                    Name = ch.Name.ToObject<byte[]>(),
                    AMPGain = ch.AMPGain,
                    DSPHiddenGain = ch.DSPHiddenGain,
                    Enable = ch.Enable,
                    SensitivityValue = new int[(int)ch.SenseCount],
                    Sensitivity = new SensitivityModel[(int)ch.SenseCount],
                };
                for (int i = 0; i < info.SensitivityValue.Length; i++)
                    info.SensitivityValue[i] = SenseIsEnable(ch.Sense, i);
                foreach (dynamic p in ch.Impedances)
                {
                    var param = info.Impedances.First(x => x.UType == (Enum_MaxUIType)(int)p.UType);
                    NewImpedance(param, p, (float)p.ImpedanceLimit, false, p.IsSelect);
                }
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Returns 1 when bit index of value is set, else 0. For value 5 and index 2, 5 &amp; 4 =
        /// 4, so the result is 1.
        /// </summary>
        private static byte SenseIsEnable(object value, int index)
        {
            // Convert.ToUInt16 throws OverflowException outside 0 to 65535. An index from 16 to 31
            // shifts past the ushort cast and always reads 0.
            return (byte)((Convert.ToUInt16(value) & (ushort)(1 << index)) > 0 ? 1 : 0);
        }

        /// <summary>
        /// Fills one load mode's limits: at a fixed impedance voltage, current and dBu follow from
        /// the power; otherwise they are taken as the file gives them.
        /// </summary>
        private static void NewImpedance(ChanImpedanceParam param, dynamic power, float impedance, bool IsFixedImpedance, dynamic isSelected)
        {
            param.ImpedanceLimit = impedance;
            param.PowerUpper = (float)power.PowerUpper;
            param.IsSelect = (byte)isSelected;
            if (IsFixedImpedance)
            {
                param.VoltageUpper = (float)Mconsole.Commom.Helper.PowerCovertHeper.PowerToVeltage(param.PowerUpper, impedance);
                param.CurrentUpper = (float)Mconsole.Commom.Helper.PowerCovertHeper.PowerToCurrentForR(param.PowerUpper, impedance);
            }
            else
            {
                param.VoltageUpper = (float)power.VoltageUpper;
                param.CurrentUpper = (float)power.CurrentUpper;
            }
            param.dBu = (float)Mconsole.Commom.Helper.PowerCovertHeper.VeltageTodBu(param.VoltageUpper);
        }
    }
}
