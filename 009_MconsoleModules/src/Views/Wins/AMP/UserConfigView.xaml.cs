/*
 * Code-behind for UserConfigView. The constructor builds the content declared in the XAML. The
 * view holds no fields and shares no state with other classes through this code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Specialized;

namespace Mconsole.Modules.Views.Wins.AMP
{
    /// <summary>
    /// UserConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class UserConfigView : UserControl
    {
        public UserConfigView()
        {
            InitializeComponent();
        }
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void OnItemsCollectionChanged(object s, NotifyCollectionChangedEventArgs args)
        {
        }

        private void RefreshView()
        {

        }

    }
}
