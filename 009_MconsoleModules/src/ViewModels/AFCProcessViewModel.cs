using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the feedback block: the device's feedback block of this channel.
    /// </summary>
    public class AFCProcessViewModel : ProcessViewModelBase
    {
        private ProFeedBack _models;
        public ProFeedBack Models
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
            Models = ChannelBlock(CurMess?.FeedBackList);
        }
    }
}
