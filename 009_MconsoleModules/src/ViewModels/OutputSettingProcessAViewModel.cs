using DevOperate;
using System.Collections.Generic;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the input source screen with separate analog and two AES channel selections,
    /// read from the main window's input source model.
    /// </summary>
    public class OutputSettingProcessAViewModel : ProcessViewModelBase
    {
        private ProInSrc _models;
        /// <summary>
        /// 模拟模式
        /// </summary>
        private ProSource _analog;
        /// <summary>
        /// aes模式A
        /// </summary>
        private ProSource _aes_aA;
        /// <summary>
        /// aes模式B
        /// </summary>
        private ProSource _aes_B;
        private string _analogChannelIndex;
        private string _AESchannelIndex;

        public ProInSrc Models
        {
            get { return _models; }
            set { _models = value; }
        }
        public ProSource Analog { get => _analog; set => _analog = value; }
        public ProSource AES_A { get => _aes_aA; set => _aes_aA = value; }
        public ProSource AES_B { get => _aes_B; set => _aes_B = value; }

        public string AnalogChannelIndex
        {
            get { return _analogChannelIndex; }
            set { _analogChannelIndex = value; }
        }

        public string AESChannelIndex
        {
            get { return _AESchannelIndex; }
            set { _AESchannelIndex = value; }
        }
        public override void CreateData()
        {
            var ctype = new List<ComboxItem>();
            ProInSrc pro_InSrc = null;
            // Without a selected device, Models stays null and every binding to it shows nothing.
            if (CurMess != null)
            {
                pro_InSrc = CurMess.InSrcMode;
            }
            this.Models = pro_InSrc;
        }

        public override void Dispose()
        {
        }

        /// <summary>The output setting panel, over the same source selection block (InSrcMode).</summary>
        public override string PanelName => "OutPutSettingView";
    }
}
