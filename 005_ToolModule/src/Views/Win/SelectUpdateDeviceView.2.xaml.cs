using System.Windows;
using System.Windows.Controls;

namespace ToolModule.Views.Win
{
    /// <summary>
    /// SelectUpdateDeviceView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectUpdateDeviceView : UserControl
    {
        /// <summary>
        /// Only loads the XAML. This code-behind adds no behaviour.
        /// </summary>
        public SelectUpdateDeviceView()
        {
            InitializeComponent();
        }
    }
}
