using Mconsole.Modules.Models.Common;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Mconsole.Modules.Models.AMP
{
    /// <summary>
    /// The chips' gain tables of the channel amplifier dialog in a JSON file: per row its type,
    /// four table texts and the states of gains 2-4.
    /// </summary>
    public static class ImportJson
    {
        private class GainRow
        {
            public DevOperat.ChannelAMPInfoType type;
            public string gain1_str, gain2_str, gain3_str, gain4_str;
            public bool state2, state3, state4;
        }

        /// <summary>Reads a chosen file into the rows of the same type.</summary>
        public static void LoadGainJson(ObservableCollection<ChannelAMPInfoItem> items)
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = "JSON|*.json" };
            if (dialog.ShowDialog() != true) return;
            foreach (GainRow row in JsonConvert.DeserializeObject<List<GainRow>>(File.ReadAllText(dialog.FileName)) ?? new List<GainRow>())
            {
                foreach (ChannelAMPInfoItem item in items.Where(p => p.type == row.type))
                {
                    item.UpdateValueString(1, row.gain1_str);
                    item.UpdateValueString(2, row.gain2_str);
                    item.UpdateValueString(3, row.gain3_str);
                    item.UpdateValueString(4, row.gain4_str);
                    item.UpdateState(2, row.state2);
                    item.UpdateState(3, row.state3);
                    item.UpdateState(4, row.state4);
                    item.InitGainValue();
                }
            }
        }

        /// <summary>Writes the rows to a chosen file; LongTask tells the export has been saved.</summary>
        public static void SaveGainJson(ObservableCollection<ChannelAMPInfoItem> items)
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = "JSON|*.json" };
            if (dialog.ShowDialog() != true) return;
            File.WriteAllText(dialog.FileName, JsonConvert.SerializeObject(items.Select(p => new GainRow
            {
                type = p.type, gain1_str = p.gain1_str, gain2_str = p.gain2_str, gain3_str = p.gain3_str, gain4_str = p.gain4_str,
                state2 = p.state2, state3 = p.state3, state4 = p.state4,
            }).ToList(), Formatting.Indented));
            MainData.LongTask = true;
        }
    }
}
