using System;
using System.Windows.Media;
using AppHelper;
using DevOperate;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// OutPutSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class OutPutSettingView : TitleUserControl
    {
        public OutPutSettingView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The tile's constructor: the window's close and maximize actions, the channel type and
        /// the title brush.
        /// </summary>
        public OutPutSettingView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
            : this(DataHandle.GetOutputKey(Global.keylist, type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }
        public OutPutSettingView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.OutPutSetting;
            base.titleBar_Bg.Fill = Titlebrush;
            //获取设备: the outputs of the current device
            DataContext = new OutPutSettingViewModel();
        }
    }
}
