using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
                ID = mess.DevGuid ?? string.Empty,
                InMaxCount = mess.In_ChannelNames?.Count ?? 0,
                OutMaxCount = mess.Out_ChannelNames?.Count ?? 0,
            };
            Model.InNum = Model.InMaxCount;
            Model.OutNum = Model.OutMaxCount;
            // An input's "I2" attribute (numbered from 1) says it reaches at least one output.
            Model.Out = Enumerable.Range(0, Model.InMaxCount).Select(i => new CalvoniaMixerOut
            {
                Atts = Enumerable.Range(0, Model.OutMaxCount).Any(j => Crosspoint(i, j)?.Mixer?.Mute == 0)
                    ? new List<CalvoniaAtt> { new CalvoniaAtt { Code = "I2", No = i + 1 } } : new List<CalvoniaAtt>(),
            }).ToList();
            byte[] mark = MaskBlock?.Mask?.Mark ?? new byte[0];
            Model.Mask = new CalvoniaMask { Mutes = Enumerable.Range(0, mark.Length).Where(n => mark[n] == 1).Select(n => (byte)(n + 1)).ToList() };
        }

        public DevMess Mess { get; }

        public CalvoniaMixerModel Model { get; }

        /// <summary>The mixer's output mask block (the first of the device's mask blocks), or null.</summary>
        public ProMixerMask MaskBlock => Mess.MixerMaskList?.Values.FirstOrDefault();

        /// <summary>The mask buttons of this mixer, shared with CalvoniaDevice.DataControl.</summary>
        public ObservableCollection<MixerMaskModel> Mixer_MaskCollection => CalvoniaDevice.DataControl.Mixer_MaskAttributeList[Model.ID];

        /// <summary>Crosspoint block of input i to output j, or null outside the mixer.</summary>
        public ProMixer Crosspoint(int i, int j)
        {
            int n = i * Model.OutMaxCount + j;
            return i < 0 || j < 0 || j >= Model.OutMaxCount || n >= Mess.MixerList.Count ? null : Mess.MixerList.Values.ElementAt(n);
        }

        /// <summary>A check state of the mixer ("MatrixLines": the lines locked); one the device keeps none of is off.</summary>
        public Calvonia.Modules.ParamModel IsCheckState(string name) => CalvoniaDevice.DataControl.GetMixerAttribute(Model.ID, name) ?? new Calvonia.Modules.ParamModel();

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
        public CalvoniaMask Mask { get; set; }
        public int InNum { get; set; }
        public int OutNum { get; set; }
        /// <summary>The key the lines screen shows; none until a bridge line is drawn.</summary>
        public string MatrixLineKey { get; set; }
        /// <summary>Per input, its routing attributes.</summary>
        public List<CalvoniaMixerOut> Out { get; set; } = new List<CalvoniaMixerOut>();
        /// <summary>Numbered input sources and the outputs each feeds; this version's mixer has none.</summary>
        public int NumInput => In.Count;
        public List<CalvoniaMixerIn> In { get; } = new List<CalvoniaMixerIn>();
        public CalvoniaComponent Component { get; } = new CalvoniaComponent();
    }

    /// <summary>The routing attributes of one input and whether its line shows.</summary>
    public class CalvoniaMixerOut
    {
        public List<CalvoniaAtt> Atts { get; set; } = new List<CalvoniaAtt>();
        public bool IsVisible { get; set; } = true;
    }

    /// <summary>An attribute of a mixer channel: its code and number.</summary>
    public class CalvoniaAtt
    {
        public string Code { get; set; }
        public int No { get; set; }
    }

    /// <summary>A numbered input source and the output numbers it feeds.</summary>
    public class CalvoniaMixerIn
    {
        public List<int> Out { get; } = new List<int>();
    }

    /// <summary>The drawing the mixer's lines are laid out in.</summary>
    public class CalvoniaComponent
    {
        public double DispalyerWidth { get; set; } = 815;
    }

    /// <summary>The mask slots (from 1) that are on.</summary>
    public class CalvoniaMask
    {
        public List<byte> Mutes { get; set; } = new List<byte>();
    }
}
