using System;
using System.Windows.Controls;
using System.Windows.Media;
using DevOperate;
using Mconsole.Controls.Crl;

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
        /// The board is created but no update subscription is made; closeAction and maxAction are
        /// unused.
        /// </summary>
        public OutPutSettingView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.OutPutSetting;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();

            ///切换模块需要刷新p点
            McData.Instance.NotifyTabSettingChanged += McData_NotifyTabSettingChanged;
            //获取设备
            board = new CDeviceEffectParam(base.mWindow.key, type);
        }
        public OutPutSettingView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = UIText.OutPutSetting;
            base.titleBar_Bg.Fill = Titlebrush;
            InitDrawing();
            /// <summary>
            /// 切换模块需要刷新p点
            /// </summary>
            McData.Instance.NotifyTabSettingChanged += McData_NotifyTabSettingChanged;
            //获取设备
            board = new CDeviceEffectParam(key, type);
        }
    }
}
