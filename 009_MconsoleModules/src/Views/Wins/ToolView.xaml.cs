/*
 * Code-behind that only loads the layout declared in this view's XAML.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins
{
    /// <summary>
    /// ToolView.xaml 的交互逻辑
    /// </summary>
    public partial class ToolView : UserControl
    {
        public ToolView()
        {
            InitializeComponent();
        }
    }
}
