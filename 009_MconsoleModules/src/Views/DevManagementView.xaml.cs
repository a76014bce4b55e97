/*
 * Forwards the navigation parameter to its DevManagementViewModel and switches MainTabControl
 * between its first three tabs from click handlers, going back to the first tab whenever the page
 * loads.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Mconsole.RBAC;
using Prism.Events;
using Prism.Services.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// 设备配置界面
    /// </summary>
    public partial class DevManagementView : Page, INavigable
    {
     
        public DevManagementView(IDialogService dialogService)
        {
            InitializeComponent();
      
        }

        /// <summary>
        /// The soft cast means a DataContext of any other type, or none, drops the parameter
        /// without error.
        /// </summary>
        public void OnNavigatedTo(object parameter)
        {
            (DataContext as DevManagementViewModel)?.Initialize(parameter);
        }

        private void SwitchToTab1(object sender, RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 0;
        }

        private void SwitchToTab2(object sender, RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 1;
        }

        private void SwitchToTab3(object sender, RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 2;
        }

        private void MCTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Loaded is raised on each re-entry into the visual tree, so every visit starts on tab
        /// index 0, not on the last tab shown.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 0;
        }
    }
}
