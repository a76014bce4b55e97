using Prism.Mvvm;

namespace Calvonia.Modules.Generator
{
    /// <summary>One crosspoint cell of a matrix row: its column, its crosspoint block and its state ("On"/"Off").</summary>
    public class MixerChannelControl : BindableBase
    {
        private string _mute;
        public string Mute { get => _mute; set => SetProperty(ref _mute, value); }
        public int Num { get; set; }
        public DevOperate.ProMixer Crosspoint { get; set; }
    }
}
