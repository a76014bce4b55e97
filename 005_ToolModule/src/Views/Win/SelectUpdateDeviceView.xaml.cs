/*
 * Code-behind for this user control; InitializeComponent loading its XAML is its only logic.
 */
using System.Windows.Controls;

namespace ToolModule.Views.Win
{
    /// <summary>
    /// SelectUpdateDeviceView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectUpdateDeviceView : UserControl
    {
        public SelectUpdateDeviceView()
        {
            InitializeComponent();
        }
    }
}
