using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the delay block: the device's delay block of this channel.
    /// </summary>
    public class DelayProcessViewModel : ProcessViewModelBase
    {
        private ProDelay _models;
        public ProDelay Models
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
            Models = ChannelBlock(CurMess?.Get_Delay_For_Type(ChannelType));
        }
    }
}
