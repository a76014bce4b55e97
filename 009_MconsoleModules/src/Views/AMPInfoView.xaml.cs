/*
 * Code-behind for a plain UserControl amplifier information panel that is not tied to any channel.
 * It scrolls slv_amp by 50 units a wheel notch and marks the wheel event handled. It stops child
 * elements from scrolling the view to bring themselves into sight, and moves keyboard focus to the
 * scroll area while the pointer is over it.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using AppHelper;
using System.Windows;
using DevOperate;
using Prism.Ioc;
using Mconsole.Controls.Crl;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// AMPInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class AMPInfoView : UserControl
    {
        #region 构造方法
        public AMPInfoView()
        {
            InitializeComponent();
        }
        #endregion
        #region 方法
        private void ScrollViewer1_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
           
        }


        private double scrollDistance = 0;
        /// <summary>
        /// Example: a downward notch at offset 100 moves to 150, and an upward notch at 30 moves to
        /// -20 before the offset is applied.
        /// </summary>
        private void slv_amp_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var distance = e.Delta > 0 ? -50d : 50d; //设置滚动距离，可根据自己的需求进行修改
            if (distance != 0)
                //滚轮滚动距离   
                scrollDistance = Math.Round(this.slv_amp.VerticalOffset + distance, 0);
            //滚动到指定的位置   

            this.slv_amp.ScrollToVerticalOffset(scrollDistance);
            // Marking the preview event handled stops the wheel event from being handled again
            // further along its route.
            e.Handled = true;

        }


        #endregion

        /// <summary>
        /// Handling the request here stops it from bubbling up to the enclosing ScrollViewer, so
        /// focusing or selecting a child does not make the list jump.
        /// </summary>
        private void StackPanel_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The sender must be a ScrollViewer; it takes focus while the pointer is inside it.
        /// </summary>
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            scrollViewer.Focus();
        }

        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            App app = App.Current as App;
            MainWindow mainWindow = app.MainWindow as MainWindow;
            mainWindow.Focus();
        }
    }
}
