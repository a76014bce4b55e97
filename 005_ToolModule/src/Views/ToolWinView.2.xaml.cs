using System.Windows;
using System.Windows.Controls;

namespace ToolModule.Views
{
    /// <summary>
    /// ToolWinView.xaml 的交互逻辑
    /// </summary>
    public partial class ToolWinView : UserControl
    {
        /// <summary>
        /// Only loads the XAML. This code-behind adds no behaviour.
        /// </summary>
        public ToolWinView()
        {
            InitializeComponent();
        }
    }
}
