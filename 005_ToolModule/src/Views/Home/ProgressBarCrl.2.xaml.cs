using System.Windows;
using System.Windows.Controls;

namespace ToolModule.Views.Home
{
    /// <summary>
    /// ProgressBarCrl.xaml 的交互逻辑
    /// </summary>
    public partial class ProgressBarCrl : UserControl
    {
        /// <summary>
        /// Only loads the XAML. This code-behind adds no behaviour.
        /// </summary>
        public ProgressBarCrl()
        {
            InitializeComponent();
        }
    }
}
