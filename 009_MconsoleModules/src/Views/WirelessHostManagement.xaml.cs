using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// WirelessHostManagement.xaml 的交互逻辑
    /// </summary>
    public partial class WirelessHostManagement : Page, INavigable
    {
        /// <summary>
        /// Code-behind only loads the XAML; host data and commands live outside this file.
        /// </summary>
        public WirelessHostManagement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The page is opened for a host: its guid is the parameter.
        /// </summary>
        public void OnNavigatedTo(object parameter)
        {
            (DataContext as WirelessHostManagementViewModel)?.Initialize(parameter);
        }

        /// <summary>
        /// Selection changes on this combo box do nothing here; any reaction to them must come from
        /// bindings.
        /// </summary>
        private void MCComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
