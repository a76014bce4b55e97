using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the automix block: the device's automix mixer block of this channel.
    /// </summary>
    public class AutoMixProcessViewModel : ProcessViewModelBase
    {
        private ProMixer _models;
        public ProMixer Models
        {
            get { return _models; }
            set
            {
                if (value != _models)
                {
                    _models = value;
                }
            }
        }
        public override void CreateData()
        {
            base.CreateData();
            Models = ChannelBlock(CurMess?.AutoMix_MixerList);
        }
    }
}
