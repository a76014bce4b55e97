/*
 * Hosts the home screen's two horizontal strips: a row of function buttons and a row of function
 * panels. When the view model arrives as the data context, each pick of a function bar does two
 * things in order. First it builds that bar's panel, by looking the name up in this namespace.
 * Then it shifts the panel row so the pick is in view. Tiles elsewhere can also ask for their
 * panel through MessageEvents, and it then opens in an owned window. The remaining handlers turn
 * the mouse wheel into horizontal scrolling, show or hide the arrow buttons, and animate the
 * process strip at either end.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Calvonia.Modules.Models.Home;
using Mconsole.Modules.Framework;
using Mconsole.Modules.ViewModels;
using System.Linq;
using System.Windows.Media;
using DevOperate;
namespace Mconsole.Modules.Views
{
    /// <summary>
    /// HomeView.xaml 的交互逻辑
    /// </summary>
    public partial class HomeView : UserControl
    {
        /// <summary>
        /// Target width that the process strip animates to when it reaches either end; only
        /// ScrollViewer1_ScrollChanged reads and changes it.
        /// </summary>
        double scrollDistance = 0;
        public HomeView()
        {
            // The view model comes with the XAML (AutoWireViewModel): the picked bar shows its panel
            // and the strip scrolls to it.
            DataContextChanged += (s, e) =>
            {
                if (e.NewValue is not HomeViewModel vm) return;
                // Runs before the scroll handler, so the panel exists before the row moves; ??=
                // builds it once per bar, and a null result leaves it empty for the next pick to
                // retry.
                vm.FunctionViewScrollMoveEvent += (bar, list) => bar.FunctionView ??= Panel(bar.ViewName, DataHandle.GetOutputKey(Global.keylist, bar.ChannelType), bar.ChannelType);
                vm.FunctionViewScrollMoveEvent += FunctionViewScrollMove;
            };
            InitializeComponent();
            // Pairing this with Unloaded means a view that is off screen opens no panels, and a
            // reload does not subscribe twice.
            Loaded += (s, e) => MessageEvents.MessageEvent += MessageEvents_MessageEvent;
            Unloaded += (s, e) => MessageEvents.MessageEvent -= MessageEvents_MessageEvent;
        }

        /// <summary>
        /// A panel by its name, case aside as the tiles spell theirs (OutputSettingProcessViewModel:
        /// OutPutSettingView), on the channel key given; a panel that takes no channel opens plain.
        /// Null when no such view exists.
        /// </summary>
        private System.Windows.Controls.Control Panel(string name, string key, Enum_Channel_Type type)
        {
            // ignoreCase true and throwOnError false: for example, "OutPutSettingView" resolves to
            // Mconsole.Modules.Views.OutPutSettingView, and an unknown name gives null.
            Type view = name == null ? null : GetType().Assembly.GetType(GetType().Namespace + "." + name, false, true);
            if (view == null) return null;
            // For example, InPutView has a (string, Enum_Channel_Type, Brush) constructor, so it
            // is built on the key with a SteelBlue title; any other view uses its parameterless
            // constructor.
            if (view.GetConstructor(new[] { typeof(string), typeof(Enum_Channel_Type), typeof(Brush) }) == null) return (System.Windows.Controls.Control)Activator.CreateInstance(view);
            return (System.Windows.Controls.Control)Activator.CreateInstance(view, key, type, Brushes.SteelBlue);
        }

        /// <summary>
        /// A tile asks for its panel (MsgViewPop): the view its PanelName names opens in its own
        /// window on the tile's own channel (PanelKey).
        /// </summary>
        private void MessageEvents_MessageEvent(MessageEventArgs args)
        {
            // Only the first message is checked, and Param must be a tile view model; anything
            // else is ignored.
            if (args.Message?.FirstOrDefault() != ConstMessage.MsgViewPop || !(args.Param is ProcessViewModelBase tile)) return;
            // Invoke runs the window creation on the UI thread and blocks the caller until it is
            // done.
            Dispatcher.Invoke(() =>
            {
                var panel = Panel(tile.PanelName, tile.PanelKey, tile.ChannelType);
                if (panel == null) return;
                // Each request opens a new modeless window, owned by this view's window and
                // centred on it.
                new Window { Owner = Window.GetWindow(this), SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner, Content = panel }.Show();
            });
        }
        #region 公有方法
        /// <summary>
        /// Each panel slot is 186 wide, and the row scrolls by taking a negative left margin.
        /// Example: width 600, margin 0, pick index 5: 930 exceeds 0+600−182, so the margin becomes
        /// −(930−414) = −516, putting the panel flush right. Picking index 3 at margin −744: 558
        /// &lt; 930, so the margin becomes −558, flush left.
        /// </summary>
        public void FunctionViewScrollMove(FunctionViewModel model, ObservableCollection<FunctionViewModel> list)
        {
            if (list.IndexOf(model) * 186 < ic_FunctionView.Margin.Left * -1 + 186)
            {
                ic_FunctionView.Margin = new Thickness(list.IndexOf(model) * -186, 0, 0, 0);
            }
            else if (list.IndexOf(model) * 186 > (ic_FunctionView.Margin.Left * -1 + sv_functionView.ActualWidth - 182))
            {
                ic_FunctionView.Margin = new Thickness(-((list.IndexOf(model) * 186) - (sv_functionView.ActualWidth - 186)), 0, 0, 0);
            }
        }
        #endregion
        #region 按钮移动事件
        private void Function_ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel up scrolls the button row left by one line and wheel down scrolls it right; a
            // zero delta does nothing.
            if (e.Delta > 0) sv_functionbtn.LineLeft();
            else if (e.Delta < 0) sv_functionbtn.LineRight();
        }
        private void FunctionView_ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
           
        }
        private void View_SizeChange(object sender, SizeChangedEventArgs e)
        {
            // The comparison skips the write once the control and Global.Height agree; otherwise
            // both take the laid-out height.
            if (Global.Height != ActualHeight)
            {
                this.Height = ActualHeight;
                Global.Height = ActualHeight;
            }
        }
        private void ScrollViewer1_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Exact double comparisons; when everything fits, the offset is 0 and viewport equals
            // extent, so the first branch wins.
            if (scrollDistance == e.ExtentWidth / 2) scrollDistance = e.ExtentWidth;
            if (e.ViewportWidth + e.HorizontalOffset == e.ExtentWidth) //下一屏
            {
                DoubleAnimation widthAnim = new DoubleAnimation
                {
                    From = scrollDistance - e.ViewportWidth,
                    To = scrollDistance,
                    Duration = TimeSpan.FromMilliseconds(300)
                };
                // The offset goes back to 0 before the width grows; once it finishes, the width's
                // local value is reset to NaN (Auto).
                sv_Process.ScrollToHorizontalOffset(0);
                widthAnim.Completed += delegate { sv_Process.Width = double.NaN; };
                sv_Process.BeginAnimation(FrameworkElement.WidthProperty, widthAnim);
                e.Handled = true;

            }
            else if (e.HorizontalOffset == 0) //上一屏
            {
                DoubleAnimation widthAnim = new DoubleAnimation
                {
                    From = scrollDistance - e.ViewportWidth,
                    To = scrollDistance,
                    Duration = TimeSpan.FromMilliseconds(300)
                };
                widthAnim.Completed += delegate
                {
                    // Scrolls to the last screen at 65 per key: for example, 10 keys with a
                    // 400-wide viewport gives an offset of 650−400 = 250.
                    sv_Process.ScrollToHorizontalOffset(DataHandle.GetListCount(Global.keylist) * 65 - e.ViewportWidth);
                    sv_Process.Width = double.NaN;
                };
                sv_Process.BeginAnimation(FrameworkElement.WidthProperty, widthAnim);
                e.Handled = false;
            }

        }
        private void sv_functionbtn_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // >= tolerates rounding at the right end; when the row fits, offset 0 hides both
            // arrows, and Hidden keeps their layout space.
            if (e.HorizontalOffset + e.ViewportWidth >= e.ExtentWidth) btn_RightMove.Visibility = Visibility.Hidden;
            else btn_RightMove.Visibility = Visibility.Visible;
            if (e.HorizontalOffset == 0) btn_LeftMove.Visibility = Visibility.Hidden;
            else btn_LeftMove.Visibility = Visibility.Visible;
        }
        private void btn_RightMove_Click(object sender, RoutedEventArgs e)
        {
            // The arrows jump straight to an end instead of stepping line by line.
            sv_functionbtn.ScrollToRightEnd();
        }

        private void btn_LeftMove_Click(object sender, RoutedEventArgs e)
        {
            sv_functionbtn.ScrollToLeftEnd();
        }

        private void ic_FunctionView_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Stops the enclosing ScrollViewer from scrolling to a focused panel, so only
            // FunctionViewScrollMove's margin moves the row.
            e.Handled = true;
        }
        #endregion
    }
}
