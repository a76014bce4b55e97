/*
 * Code-behind for the EQChartListView user control; it only builds the content declared in XAML.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// EQChartListView.xaml 的交互逻辑
    /// </summary>
    public partial class EQChartListView : UserControl
    {
        public EQChartListView()
        {
            InitializeComponent();
        }
    }
}
