using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the input source screen with one analog and one AES selection.
    /// </summary>
    public class OutputSettingProcessViewModel : ProcessViewModelBase
    {
        private ProInSrc _models;
        /// <summary>
        /// 模拟模式
        /// </summary>
        private ProSource _analog;
        /// <summary>
        /// aes模式
        /// </summary>
        private ProSource _aes;

        private int _channelIndex;

        public ProInSrc Models
        {
            get { return _models; }
            set { _models = value; }
        }
        public ProSource Analog { get => _analog; set => _analog = value; }
        public ProSource AES { get => _aes; set => _aes = value; }

        public int ChannelIndex { get => _channelIndex; set { _channelIndex = value; } }

        public override void CreateData()
        {
            ProInSrc pro_InSrc = null;
            // Models is only filled while a device is selected; otherwise it is set to null so
            // bindings show nothing.
            if (CurMess != null)
            {
                pro_InSrc = CurMess.InSrcMode;
            }
            this.Models = pro_InSrc;
        }
    }
}
