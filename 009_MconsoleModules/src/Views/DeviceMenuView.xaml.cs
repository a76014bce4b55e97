/*
 * Builds a menu user control whose constructor only calls InitializeComponent, which creates the
 * elements named in the XAML and attaches the event handlers the markup names.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevOperate;
using AppHelper;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// DeviceMenuView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceMenuView : UserControl
    {
        public DeviceMenuView()
        {
            InitializeComponent();
        }

        private void Iconbtn_Mute_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        { 
        }

        private void Iconbtn_Mute_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
