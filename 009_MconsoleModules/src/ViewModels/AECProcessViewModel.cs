using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one channel's AEC block: the device's AEC block of this channel.
    /// </summary>
    public class AECProcessViewModel : ProcessViewModelBase
    {
        private ProAEC_Channel_Set _models;
        public ProAEC_Channel_Set Models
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
            Models = ChannelBlock(CurMess?.AEC_Channel_Set);
        }
    }
}
