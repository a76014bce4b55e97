/*
 * Code-behind for a panel whose layout is defined in its XAML; its click and load handlers do
 * nothing. The file also adds FindChild, a helper that searches an element's visual tree for the
 * first descendant of a given type, optionally also matching an element name.
 */
using Mconsole.Modules.Models.AMP;
using Mconsole.Modules.ViewModels.Wins;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins
{
    /// <summary>
    /// ChannelAMPInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class ChannelAMPInfoView : UserControl
    {
        public ChannelAMPInfoView()
        {
            InitializeComponent();
        }
        private void MCButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }

    public static class VisualTreeHelperExtensions
    {
        /// <summary>
        /// Depth-first pre-order search: each child is tested before its own subtree, so the first
        /// match in visual order wins. The parent itself is never tested, a null childName accepts
        /// any T, and null is returned when nothing matches.
        /// </summary>
        public static T FindChild<T>(this DependencyObject parent, string childName = null)    
            where T : DependencyObject
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                if (child is T found && (childName == null || (child as FrameworkElement)?.Name == childName))
                    return found;
                T inner = FindChild<T>(child, childName);
                if (inner != null)
                    return inner;
            }
            return null;
        }
    }
}
