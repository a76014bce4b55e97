/*
 * Code-behind for the GroupPinView screen that passes one UI event to its view model. When a
 * device row's group picker changes, that row's data object is sent to
 * GroupPinViewModel.GroupNoSelectionChangedCommand. If the DataContext is any other type, nothing
 * happens. On load it calls the sort set-up step, and the settings button handlers leave their
 * events untouched.
 */
using System.Windows;
using System.Windows.Controls;
using Mconsole.Commom;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Models;
using Mconsole.Modules.ViewModels;
using Mconsole.Controls;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// GroupPinView.xaml 的交互逻辑
    /// </summary>
    public partial class GroupPinView : UserControl
    {
        private bool isOne;

        public GroupPinView()
        {
            InitializeComponent();
            isOne = true;
        }

        private void GroupPinView_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded raise, and WPF can fire that more than once for the same view.
            EnableLiveSorting();
        }

        // 启用视图的实时排序
        private void EnableLiveSorting()
        {
            

        }

        /// <summary>A device row's group picker hands its row to the screen's group command.</summary>
        private void GroupNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as Mconsole.Modules.ViewModels.Wins.Group.GroupPinViewModel)?.GroupNoSelectionChangedCommand.Execute(((FrameworkElement)sender).DataContext);
        }

        private void SettingButton_Click(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// e.Handled stays false, so the button's context menu opens as usual.
        /// </summary>
        private void SettingButton_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {

        }

    }
}
