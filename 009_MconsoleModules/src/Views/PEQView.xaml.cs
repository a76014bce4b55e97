using AppHelper;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;
using DevOperate;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// PEQView.xaml 的交互逻辑
    /// </summary>
    public partial class PEQView : TitleUserControl
    {
        public PEQView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tile's constructor: the window's close and maximize actions, the channel type and
        /// the title brush; the panel shows the first channel of the type.
        /// </summary>
        public PEQView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush)
            : this(DataHandle.GetOutputKey(Global.keylist, type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }

        /// <summary>
        /// Vertical offset step in device-independent units for each wheel event, for example 4
        /// events down moves the view by 100.
        /// </summary>
        private double scrollDistance = 25;//鼠标滚轮滚动距离
        /// <summary>
        /// Handles the wheel in the preview phase, so the outer viewer scrolls before any inner
        /// control sees the event.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer sv = (ScrollViewer)sender;
            // Only the sign of Delta is used, so every wheel event moves exactly scrollDistance
            // whatever its size, and a zero Delta does nothing.
            if (e.Delta > 0)
                sv.ScrollToVerticalOffset(sv.VerticalOffset - scrollDistance);
            if (e.Delta < 0)
                sv.ScrollToVerticalOffset(sv.VerticalOffset + scrollDistance);
        }
        public PEQView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();

            base.titleText.Text = UIText.PEQ;
            base.titleBar_Bg.Fill = Titlebrush;
            // The device's PEQ bands of the type; an edited band goes to the device.
            DataContext = new PEQViewModel(key, type);
            Unloaded += (s, e) => (DataContext as PEQViewModel)?.Dispose();
        }

        /// <summary>
        /// Switches to the border-highlight brush while the pointer is over the band list.
        /// </summary>
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            peqsv.Background = Resources["PEQBackColor_Border"] as Brush;
        }

        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            // If the key is missing or not a Brush, "as" yields null and the background is
            // cleared.
            peqsv.Background = Resources["PEQBackColor"]as Brush;
        }

    }
}
