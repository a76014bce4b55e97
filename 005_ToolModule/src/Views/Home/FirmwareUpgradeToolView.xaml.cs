/*
 * Code-behind for this user control; it only calls InitializeComponent to build its XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace ToolModule.Views.Home
{
    /// <summary>
    /// FirmwareUpgradeToolView.xaml 的交互逻辑
    /// </summary>
    public partial class FirmwareUpgradeToolView : UserControl
    {
        public FirmwareUpgradeToolView()
        {
            InitializeComponent();
        }
    }
}
