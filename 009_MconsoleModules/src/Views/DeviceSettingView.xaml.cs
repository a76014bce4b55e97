/*
 * Port settings user control; its constructor only loads the elements its XAML defines.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// PortSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class PortSettingView : UserControl
    {
        public PortSettingView()
        {
            InitializeComponent();
        }
    }
}
