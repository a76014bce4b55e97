using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AppHelper.Attributes;
using DevOperate;
using Mconsole.Commom.DAL;

namespace Mconsole.Commom.Helper
{
    public partial class DevHelper
    {
        /// <summary>
        /// The DevMess list each module of the device files fills; {0} is the channel type's key
        /// prefix ("In", "Out", "Spk", ...).
        /// </summary>
        private static readonly Dictionary<string, string> ModuleLists = new Dictionary<string, string>
        {
            ["Gain"] = "Gain_{0}_List", ["GainLimit"] = "Gain_Limit_{0}_List", ["Delay"] = "Delay_{0}_List",
            ["PEQ"] = "Peq_{0}_List", ["HPF"] = "Hpf_{0}_List", ["LPF"] = "Lpf_{0}_List", ["EQBypass"] = "EQBypass_{0}_List",
            ["Compressor"] = "Comp_{0}_List", ["CompBypass"] = "CompBypass_{0}_List", ["ChannelName"] = "{0}_ChannelNames",
            ["DEQ"] = "DeqList", ["NoiseGate"] = "NoiseGateList", ["NoiseGateBypass"] = "NgBypassList",
            ["Limiter"] = "ClipList", ["LimiterBypass"] = "ClipBypassList", ["Extender"] = "ExtendList", ["ExtenderBypass"] = "ExtendBypassList",
            ["AGC"] = "AGCList", ["AGCBypass"] = "AGCBypassList", ["Mixer"] = "MixerList", ["InputMode"] = "InputModeList",
            ["PhantomPower"] = "PowerList", ["AEC"] = "AEC_Channel_Set", ["AECMixer"] = "AEC_MixerList",
            ["InputSource"] = "XLR_In_Sel_List", ["PriorityInput"] = "PriorityInputList", ["OutputSource"] = "Final_Output_Sel",
            ["OutputMode"] = "XLR_Out_Sel_List", ["MixerMask"] = "MixerMaskList", ["FIRBypass"] = "FIRBps_{0}_List", ["FIRName"] = "FIRName_{0}_List",
            ["FeedBack"] = "FeedBackList", ["FeedBackLevel"] = "FeedBackLevelList", ["ANC"] = "ANC_Channel_Set", ["ANCMixer"] = "ANC_MixerList",
            ["AFCReference"] = "AFC_REF_CHN_Set", ["AutoMixIn"] = "AutoMixInList", ["AutoMixMixer"] = "AutoMix_MixerList",
            ["SpeakerPresetName"] = "SPEAKER_PRESET_NAME_List", ["FIRParam"] = "FirParam_{0}_Dict", ["TotalBypas"] = "{0}_TotalBypas",
        };

        /// <summary>Key prefix of each channel type of the device files ("Input" channel 1 is "In1").</summary>
        private static readonly Dictionary<string, string> ChannelKeys = new Dictionary<string, string>
        {
            ["Source"] = "Src", ["Input"] = "In", ["Output"] = "Out", ["Speaker"] = "Spk", ["Final"] = "Final",
        };

        /// <summary>
        /// 得到为设备对象: fills, for each module row of the device, the DevMess list its module
        /// and channel type name with a new block keyed as the panels key it (type prefix and
        /// channel), its values the defaults of the device's param rows. Rows of one channel of a
        /// band list (PEQ, DEQ) are its bands; a channel already present is kept as it is. A module
        /// the list map does not name is the DevMess block of that name the device holds once
        /// (NoiseMux, DevSineWave, AEC_AutoMix, ...), made when the device has none; so is a named
        /// member that is no list (a side's all-channel switches, In_TotalBypas). The message
        /// takes the record's GUID when it has none (the panels find the record by it).
        /// </summary>
        public static DevMess InlitDevMess(List<ModIndexModel> mdDt, DevRelatedInfo curDevRel, DevMess dm)
        {
            dm.DevGuid ??= curDevRel.guid;
            List<ParamModel> pars = CSysMess.ParamsMap.GetOrAdd(curDevRel.proid, id => new ParamDAL().GetData().Where(p => p.proid == id).ToList());
            foreach (var rows in mdDt.Where(m => m.enable != "0").GroupBy(m => (m.module, m.channeltype, m.channel)))
            {
                string list = ModuleLists.GetValueOrDefault(rows.Key.module ?? "") ?? rows.Key.module;
                if (list == null || !ChannelKeys.TryGetValue(rows.Key.channeltype ?? "", out string type)) continue;
                PropertyInfo prop = typeof(DevMess).GetProperty(string.Format(list, type));
                if (prop == null) continue;
                if (!typeof(IDictionary).IsAssignableFrom(prop.PropertyType))
                {
                    if (prop.GetValue(dm) == null) prop.SetValue(dm, NewBlock(prop.PropertyType, rows.First(), pars));
                    continue;
                }
                IDictionary dic = (IDictionary)(prop.GetValue(dm) ?? Activator.CreateInstance(prop.PropertyType));
                prop.SetValue(dm, dic);
                string key = type + rows.Key.channel;
                if (dic.Contains(key)) continue;
                Type block = prop.PropertyType.GetGenericArguments()[1];
                if (!block.IsArray) { dic[key] = NewBlock(block, rows.First(), pars); continue; }
                Array bands = Array.CreateInstance(block.GetElementType(), rows.Count());
                rows.Select(m => NewBlock(block.GetElementType(), m, pars)).ToArray().CopyTo(bands, 0);
                dic[key] = bands;
            }
            return dm;
        }

        /// <summary>
        /// The device's blocks from the module rows stored for its product (kept in
        /// CSysMess.ModuleMap), as above: the home screen and the group screen build a device so.
        /// </summary>
        public static DevMess InlitDevMess(DevRelatedInfo curDevRel, DevMess dm) =>
            InlitDevMess(CSysMess.ModuleMap.GetOrAdd(curDevRel.proid, id => new ModIndexDAL().GetData().Where(m => m.proid == id).ToList()), curDevRel, dm);

        /// <summary>
        /// A block for one module row: its module index and channel, its data object with the
        /// param rows' default values. A module that is no device block (the FIR setting, the
        /// all-channel switches) takes the defaults itself.
        /// </summary>
        private static object NewBlock(Type type, ModIndexModel row, List<ParamModel> pars)
        {
            object block = Activator.CreateInstance(type);
            if (!(block is ProBase pro)) return Defaults(block, row, pars);
            pro.DevModule = new DevModule { Index = row.mdindex, ModuleName = row.module };
            pro.Index = int.TryParse(row.channel, out int channel) ? channel : 0;
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                         .Where(p => p.CanWrite && p.PropertyType.IsClass && p.PropertyType.Namespace == typeof(ProBase).Namespace && p.PropertyType.GetConstructor(Type.EmptyTypes) != null))
                p.SetValue(pro, Defaults(p.GetValue(pro) ?? Activator.CreateInstance(p.PropertyType), row, pars));
            return pro;
        }

        /// <summary>
        /// The data object with the param rows' default values of its module row (matched by
        /// preset name or property name; an array's default lists its items, "0,0").
        /// </summary>
        private static object Defaults(object data, ModIndexModel row, List<ParamModel> pars)
        {
            foreach (ParamModel par in pars.Where(x => x.module == row.module && (string.IsNullOrEmpty(x.chntype) || x.chntype == row.channeltype) && x.defvalue != null))
            {
                PropertyInfo field = data.GetType().GetProperties().FirstOrDefault(f => f.CanWrite && string.Equals(f.GetCustomAttribute<PresetDataAttribute>()?.Name ?? f.Name, par.parmname, StringComparison.OrdinalIgnoreCase));
                if (field == null) continue;
                Type item = field.PropertyType.GetElementType();
                if (item == null) { field.SetValue(data, Convert.ChangeType(par.defvalue, field.PropertyType, CultureInfo.InvariantCulture)); continue; }
                string[] items = par.defvalue.Split(',');
                Array array = Array.CreateInstance(item, items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Convert.ChangeType(items[i], item, CultureInfo.InvariantCulture), i);
                field.SetValue(data, array);
            }
            return data;
        }
    }
}
