/*
 * Code-behind for the EQChartCrl user control; the constructor builds the XAML-declared content,
 * and the two event handlers leave their events as they are.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevOperate;
using Mconsole.Controls.Crl;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// EQChartCrl.xaml 的交互逻辑
    /// </summary>
    public partial class EQChartCrl : UserControl
    {
        public EQChartCrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// e.Handled stays false, so wheel scrolling goes on to the ScrollViewer as usual.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
           
        }

        /// <summary>
        /// Empty body: loading runs no extra set-up.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
