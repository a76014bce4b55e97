using DevOperate;
using System.Collections.Generic;
using System.Linq;

namespace Calvonia.Modules.Commons
{
    /// <summary>
    /// The manual mixer of a device (DevMess.MixerList): one crosspoint block per input and output,
    /// in order input by input (crosspoint of input i, output j at i * OutMaxCount + j).
    /// </summary>
    public class CalvoniaMixer
    {
        public CalvoniaMixer(DevMess mess)
        {
            Mess = mess;
            Model = new CalvoniaMixerModel
            {
                ID = mess.DevGuid,
                InMaxCount = mess.In_ChannelNames?.Count ?? 0,
                OutMaxCount = mess.Out_ChannelNames?.Count ?? 0,
            };
        }

        public DevMess Mess { get; }

        public CalvoniaMixerModel Model { get; }

        /// <summary>Crosspoint block of input i to output j, or null outside the mixer.</summary>
        public ProMixer Crosspoint(int i, int j)
        {
            int n = i * Model.OutMaxCount + j;
            return i < 0 || j < 0 || j >= Model.OutMaxCount || n >= Mess.MixerList.Count ? null : Mess.MixerList.Values.ElementAt(n);
        }

        /// <summary>
        /// Name of channel number n (from 1): an input up to InMaxCount, then the outputs.
        /// </summary>
        public string ChanNameString(int n)
        {
            List<ProChanel_Name_Set> names = (Mess.In_ChannelNames?.Values ?? Enumerable.Empty<ProChanel_Name_Set>())
                .Concat(Mess.Out_ChannelNames?.Values ?? Enumerable.Empty<ProChanel_Name_Set>()).ToList();
            return n >= 1 && n <= names.Count ? names[n - 1].Chanel_Name_Set?.NameText : n.ToString();
        }
    }

    /// <summary>Size, identity and work mode of a mixer.</summary>
    public class CalvoniaMixerModel
    {
        public string ID { get; set; }
        public int InMaxCount { get; set; }
        public int OutMaxCount { get; set; }
        public int WorkMode { get; set; }
    }
}
