/*
 * User control whose code-behind does nothing except load its XAML via InitializeComponent.
 */
using System.Windows.Controls;

namespace ToolModule.Views.Home
{
    /// <summary>
    /// IPSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class IPSettingView : UserControl
    {
        public IPSettingView()
        {
            InitializeComponent();
        }
    }
}
