using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Mconsole.Commom;
using Mconsole.Controls;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Models;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.ViewModels.Wins.Group;
using System.Windows.Threading;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// BatchBackupView.xaml 的交互逻辑
    /// </summary>
    public partial class BatchBackupView
    {
        public BatchBackupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ticking or clearing a group ticks or clears each of its devices.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (FindAncestor<TreeViewItem>(sender as DependencyObject)?.DataContext is BatchBackupViewModel.GroupNode node
                && !node.IsDevice && node.IsChecked.HasValue)
                foreach (BatchBackupViewModel.GroupNode child in node.Children)
                    child.IsChecked = node.IsChecked;
        }

        /// <summary>
        /// The nearest element of type T above current in the visual tree, or null.
        /// </summary>
        private T FindAncestor<T>(DependencyObject current)
    where T : DependencyObject
        {
            while (current != null && !(current is T))
                current = System.Windows.Media.VisualTreeHelper.GetParent(current);
            return current as T;
        }
    }
}
