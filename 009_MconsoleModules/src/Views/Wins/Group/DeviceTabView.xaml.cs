/*
 * Code-behind for the DeviceTabView user control; its constructor only builds the content declared
 * in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Mconsole.Controls.Crl;
using Newtonsoft.Json;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// DeviceTabView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceTabView : UserControl
    {
        public DeviceTabView()
        {
            InitializeComponent();
        }
    }
}
