using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calvonia.Modules.Commons
{
    /// <summary>
    /// Reads and sets the crosspoints and the output mask of the selected device's mixer; each
    /// block changed is sent to the device. A mixer id other than the selected device's is ignored.
    /// </summary>
    public class MixerDataControl
    {
        /// <summary>"On" when input i is routed to output j (crosspoint not muted), else "Off".</summary>
        public string GetMixingState(string id, int i, int j)
        {
            ProMixer point = Mixer(id)?.Crosspoint(i, j);
            return point?.Mixer != null && point.Mixer.Mute == 0 ? "On" : "Off";
        }

        /// <summary>Routes every input to every output at 0 dB.</summary>
        public void ResetMixer(string id) => SetAll(id, 0);

        /// <summary>Mutes every crosspoint.</summary>
        public void ClearMixer(string id) => SetAll(id, 1);

        private void SetAll(string id, byte mute)
        {
            CalvoniaMixer mixer = Mixer(id);
            if (mixer == null) return;
            foreach (ProMixer point in mixer.Mess.MixerList.Values)
            {
                if (point.Mixer == null) continue;
                if (mute == 0) point.Mixer.Gain = 0;
                point.Mixer.Mute = mute;
                DevOperateRelevantMethod.Instance?.SendBlock(CSysMess.CurDevRel, point, CFunIndex.FUN_MIXER_SET);
            }
            AppHelper.Messenger.Default.Send(CalvoniaDevice.SelectMixer, CalvoniaDevice.BroadcastVisibleMuteChange);
        }

        /// <summary>
        /// The inputs that reach output outindex: one byte per input, '1' where its crosspoint is
        /// on, else '0'.
        /// </summary>
        public byte[] GetMixingState(string id, int outindex)
        {
            CalvoniaMixer mixer = Mixer(id);
            if (mixer == null) return new byte[0];
            return Enumerable.Range(0, mixer.Model.InMaxCount).Select(i => (byte)(GetMixingState(id, i, outindex) == "On" ? '1' : '0')).ToArray();
        }

        /// <summary>Whether output outindex's mask line shows: its mask slot is on.</summary>
        public bool GetMatteLineState(string id, int outindex)
        {
            byte[] mark = Mixer(id)?.MaskBlock?.Mask?.Mark;
            return mark != null && outindex < mark.Length && mark[outindex] == 1;
        }

        /// <summary>The mask attribute of a mixer; this version's device keeps none (null).</summary>
        public ProMixer GetMixerMask_Attribute(string id) => null;

        /// <summary>The selected mixer's output names by its id.</summary>
        public Dictionary<string, List<string>> Mixer_OutAttributeNameDic
        {
            get
            {
                Dictionary<string, List<string>> names = new Dictionary<string, List<string>>();
                CalvoniaMixer mixer = CalvoniaDevice.SelectMixer;
                if (mixer != null)
                    names[mixer.Model.ID] = ChanModel.GetSelectChanData(mixer).Outs.Select(n => mixer.ChanNameString(int.Parse(n))).ToList();
                return names;
            }
        }

        private readonly Dictionary<string, ObservableCollection<MixerMaskModel>> masks = new Dictionary<string, ObservableCollection<MixerMaskModel>>();
        private readonly Dictionary<string, ProMixerMask> maskBlocks = new Dictionary<string, ProMixerMask>();

        /// <summary>
        /// The mask buttons of each mixer, one per slot of the selected mixer's mask block; a
        /// mixer's collection is kept while its block stays the same, so the screens share it.
        /// </summary>
        public Dictionary<string, ObservableCollection<MixerMaskModel>> Mixer_MaskAttributeList
        {
            get
            {
                CalvoniaMixer mixer = CalvoniaDevice.SelectMixer;
                if (mixer != null && (!masks.ContainsKey(mixer.Model.ID) || maskBlocks[mixer.Model.ID] != mixer.MaskBlock))
                {
                    maskBlocks[mixer.Model.ID] = mixer.MaskBlock;
                    masks[mixer.Model.ID] = new ObservableCollection<MixerMaskModel>((mixer.MaskBlock?.Mask?.Mark ?? new byte[0])
                        .Select((b, n) => new MixerMaskModel { Num = n, Mute = b == 1 ? "On" : "Off" }));
                }
                return masks;
            }
        }

        /// <summary>The selected mixer's outputs by position, muted ("On") where their output mixer is.</summary>
        public Dictionary<string, List<OutNameSet>> Mixer_OutAttributeList
        {
            get
            {
                Dictionary<string, List<OutNameSet>> outs = new Dictionary<string, List<OutNameSet>>();
                CalvoniaMixer mixer = CalvoniaDevice.SelectMixer;
                if (mixer != null)
                    outs[mixer.Model.ID] = (mixer.Mess.MixerOutList?.Values ?? Enumerable.Empty<ProMixer>())
                        .Select((m, n) => new OutNameSet { Num = n, Mute = m.Mixer?.Mute == 1 ? "On" : "Off" }).ToList();
                return outs;
            }
        }

        /// <summary>
        /// A display attribute of the mixer; this version's device keeps none, so the screens take
        /// their defaults (null).
        /// </summary>
        public ParamModel GetMixerAttribute(string id, string name) => null;

        /// <summary>Switches mask slot num of the mixer on ("On") or off and sends its mask block.</summary>
        public void SetMasterMattingState(string id, int num, string mute)
        {
            ProMixerMask block = Mixer(id)?.MaskBlock;
            byte[] mark = block?.Mask?.Mark;
            if (mark == null || num < 0 || num >= mark.Length) return;
            mark[num] = (byte)(mute == "On" ? 1 : 0);
            DevOperateRelevantMethod.Instance?.SendBlock(CSysMess.CurDevRel, block, CFunIndex.FUN_MIXER_MASK_SET);
        }

        /// <summary>Switches every mask slot of the mixer off and sends its mask block.</summary>
        public void ClearMask(string id)
        {
            ProMixerMask block = Mixer(id)?.MaskBlock;
            if (block?.Mask?.Mark == null) return;
            System.Array.Clear(block.Mask.Mark);
            foreach (MixerMaskModel model in Mixer_MaskAttributeList.GetValueOrDefault(id) ?? new ObservableCollection<MixerMaskModel>())
                model.Mute = "Off";
            DevOperateRelevantMethod.Instance?.SendBlock(CSysMess.CurDevRel, block, CFunIndex.FUN_MIXER_MASK_SET);
        }

        private static CalvoniaMixer Mixer(string id)
        {
            CalvoniaMixer mixer = CalvoniaDevice.SelectMixer;
            return mixer != null && mixer.Model.ID == id ? mixer : null;
        }
    }
}
