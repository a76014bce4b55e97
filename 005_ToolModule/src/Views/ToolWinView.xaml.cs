/*
 * User control code-behind that does nothing beyond loading its XAML via InitializeComponent.
 */
using System.Windows.Controls;

namespace ToolModule.Views
{
    /// <summary>
    /// ToolWinView.xaml 的交互逻辑
    /// </summary>
    public partial class ToolWinView : UserControl
    {
        public ToolWinView()
        {
            InitializeComponent();
        }
    }
}
