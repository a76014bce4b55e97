using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one channel's ANC block: the device's ANC block of this channel.
    /// </summary>
    public class ANCProcessViewModel : ProcessViewModelBase
    {
        private ProANC_Channel_Set _models;
        public ProANC_Channel_Set Models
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
            Models = ChannelBlock(CurMess?.ANC_Channel_Set);
        }
    }
}
