/*
 * Code-behind for a progress bar view; it only builds the layout declared in its XAML.
 */
using Mconsole.Modules.ViewModels.Wins;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins
{
    /// <summary>
    /// ProgressBarView.xaml 的交互逻辑
    /// </summary>
    public partial class ProgressBarView : UserControl
    {
        public ProgressBarView()
        {
            InitializeComponent();
        }
    }
}
