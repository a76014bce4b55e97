/*
 * Code-behind of the total gain view; it loads its XAML and nothing more, so its data and behavior
 * come from the markup.
 */
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// TotalGainView.xaml 的交互逻辑
    /// </summary>
    public partial class TotalGainView : UserControl
    {
        TotalGainViewModel _dataContext;
        public TotalGainView()
        {
            InitializeComponent();
        }
        private void TotalGainView_Loaded(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
