using DevOperate;
using System;

namespace Calvonia.Modules.Commons
{
    /// <summary>
    /// The conference mixer path of the selected device as the conference panels (AEC, ANC, AFC)
    /// read it: the auto-mix switch and level blocks, the path the panel shows, and the change
    /// notices those panels refresh on (the path notices come from the device side, which sends
    /// none for these blocks yet).
    /// </summary>
    public class MixPathProxy
    {
        public string Mix_PathSelected { get; set; }

        public ProAEC_Channel_Set Mix_AutoMix_SwitchProxy => CSysMess.CurMess?.AEC_AutoMix;

        public ProAEC_Level_Set Mix_AutoMix_LevelProxy => CSysMess.CurMess?.AEC_Level_Set;

        public event Action<string> Mixer_AutoPropertyChangedEvent;
        public event Action<string> Set__AEC_Channel_Set_PathChangedEvent;
        public event Action<string> Set__AEC_Remote_Channel_Set_PathChangedEvent;
        public event Action<string> Set_PathChangedEvent;
        public event Action<string> Set_ResetPathChangedEvent;
        public event Action<Mixer> Mixer_MuteChangedEvent;

        /// <summary>A mixer's mute was switched.</summary>
        public void MuteChanged(Mixer mixer) => Mixer_MuteChangedEvent?.Invoke(mixer);
    }
}
