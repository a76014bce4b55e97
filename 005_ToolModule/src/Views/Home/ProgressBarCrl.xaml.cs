/*
 * Code-behind with no logic of its own; InitializeComponent loads the control's XAML.
 */
using System.Windows.Controls;

namespace ToolModule.Views.Home
{
    /// <summary>
    /// ProgressBarCrl.xaml 的交互逻辑
    /// </summary>
    public partial class ProgressBarCrl : UserControl
    {
        public ProgressBarCrl()
        {
            InitializeComponent();
        }
    }
}
