using DevOperate;
using Mconsole.Services;

namespace Calvonia.Modules.Commons
{
    /// <summary>
    /// Reads and sets the crosspoints of the selected device's mixer; each crosspoint changed is
    /// sent to the device. A mixer id other than the selected device's is ignored.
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
        }

        private static CalvoniaMixer Mixer(string id)
        {
            CalvoniaMixer mixer = CalvoniaDevice.SelectMixer;
            return mixer != null && mixer.Model.ID == id ? mixer : null;
        }
    }
}
