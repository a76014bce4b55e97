using System;
using DevOperate;
using AppHelper;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;
using System.Windows.Media;
using Mconsole.Controls.Crl;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// DEQView.xaml 的交互逻辑
    /// </summary>
    public partial class DEQView : TitleUserControl
    {
        public DEQView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The panel of the first channel of the type.
        /// </summary>
        public DEQView(Action action, Enum_Channel_Type type) : this(action, null, type, null)
        {
        }
        /// <summary>
        /// The tile's constructor: the window's close and maximize actions, the channel type and
        /// the title brush.
        /// </summary>
        public DEQView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
            : this(DataHandle.GetOutputKey(Global.keylist, type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }
        public DEQView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();

            base.titleText.Text = UIText.DEQ;
            base.titleBar_Bg.Fill = Titlebrush;
            // The device's DEQ bands of the type; an edited band goes to the device.
            DataContext = new DEQViewModel(key, type);
            Unloaded += (s, e) => (DataContext as DEQViewModel)?.Dispose();
        }
    }
}
