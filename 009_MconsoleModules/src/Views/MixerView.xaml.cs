/*
 * Backs the output gain view; its context menu is refilled on every opening with the delay, EQ and
 * dynamics command strings from AppData.
 */
using Mconsole.Commom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// 等增益/音频路由/矩阵视图界面
    /// </summary>
    public partial class OutGainView : UserControl
    {
        public OutGainView()
        {
            InitializeComponent();
        }
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            // Building a new array on each opening means the menu shows the CommString values
            // current at that moment.
            cm.ItemsSource = new string[] { AppData.CommOuGainDelay.CommString,
                AppData.CommOuGainEQ.CommString,
                AppData.CommOuGainDynamic.CommString};
        }
    }
}
