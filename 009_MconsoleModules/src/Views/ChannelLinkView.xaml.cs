/*
 * Code-behind that records which channel row is checked in a list. A CheckBox Checked event walks
 * up the visual tree to its ListBox and stores the Num of the first checked item, and FindAncestor
 * provides that walk.
 */
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Ioc;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    ///     ChannelLinkView.xaml 的交互逻辑
    /// </summary>
    public partial class ChannelLinkView : UserControl
    {
        public ChannelLinkView()
        {
            InitializeComponent();
            this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChanged);
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The ListBox's ItemsSource is read as a List<ChannelLinkViewData>, and rows are
            // scanned in list order.
            ListBox listBox = FindAncestor<ListBox>((CheckBox)sender);

            foreach (var item in (listBox.ItemsSource as List<ChannelLinkViewData>))
            {
                // Only the first checked row counts: if rows 2 and 5 are checked, row 2's Num is
                // stored. If none is checked, _channalIndex keeps its old value.
                if (item.IsChecked)
                {
                    _channalIndex = item.Num;
                    break;
                }
            }
        }

        /// <summary>
        /// Tests the starting element itself before its parents, and returns null once it passes
        /// the root without a match.
        /// </summary>
        private T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }
    }
}
