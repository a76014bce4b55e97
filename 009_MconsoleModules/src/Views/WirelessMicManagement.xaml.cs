using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// WirelessMicManagement.xaml 的交互逻辑
    /// </summary>
    public partial class WirelessMicManagement : Page, INavigable
    {
        /// <summary>
        /// Only loads the XAML; the page holds no state of its own (its view model builds the menu
        /// when the page is navigated to).
        /// </summary>
        public WirelessMicManagement()
        {
            InitializeComponent();
        }

        public void OnNavigatedTo(object parameter)
        {
            (DataContext as WirelessMicManagementViewModel)?.Initialize(parameter);
        }
    }
}
