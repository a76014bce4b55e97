using System;
using DevOperate;
using System.Windows.Input;
using String = AppHelper.UIText;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// DelayView.xaml 的交互逻辑
    /// </summary>
    public partial class DelayView : TitleUserControl
    {
        public DelayView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The panel of the first channel of the type.
        /// </summary>
        public DelayView(Action action, Enum_Channel_Type type) : this(action, null, type, null)
        {
        }
        /// <summary>
        /// The tile's constructor: the window's close and maximize actions, the channel type and
        /// the title brush.
        /// </summary>
        public DelayView(Action closeAction, Action maxAction, Enum_Channel_Type type, System.Windows.Media.Brush Titlebrush)
            : this(DataHandle.GetOutputKey(Global.keylist, type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }
        public DelayView(string key, Enum_Channel_Type type, System.Windows.Media.Brush Titlebrush)
        {
            InitializeComponent();
            base.titleText.Text = String.Delay;
            base.titleBar_Bg.Fill = Titlebrush;
            // The rows are the device's delays of the type; each edit goes to the device.
            DataContext = new DelayViewModel(key, type);
            Unloaded += (s, e) => (DataContext as DelayViewModel)?.Dispose();
        }

        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {}
        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {}
        private void txtValue_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {}
    }
}
