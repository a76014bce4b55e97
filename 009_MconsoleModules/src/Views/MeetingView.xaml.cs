using Mconsole.Modules.Models.Common;
using Mconsole.Modules.Models.Meeting;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// MeetingView.xaml 的交互逻辑
    /// </summary>
    public partial class MeetingView : UserControl
    {
        /// <summary>
        /// A static field is shared by every MeetingView instance, not held per view.
        /// </summary>
        public static NavigationService navigationService;
        /// <summary>
        /// The meeting pages are shown in MeetingFrame; its navigation service is kept in
        /// MeetingNavigableDic and handed to the pages' view models through the container; the
        /// host's devices fill MainData.DevList, which the pages read.
        /// </summary>
        public MeetingView(IDialogService dialogService
           , IEventAggregator eventAggregator)
        {
            InitializeComponent();
            navigationService = new NavigationService(MeetingFrame, dialogService, eventAggregator);
            MeetingNavigableDic.nslist[nameof(MeetingView)] = navigationService;
            ContainerLocator.Current?.RegisterInstance<INavigationService>(navigationService);
            MainData.LoadDevList();
        }

        private void OpenPopup_Click(object sender, RoutedEventArgs e)
        {

        }

        // 辅助方法：在可视树中查找特定类型的元素
        private T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            // Depth-first search that returns the first descendant of type T, checking each child
            // before descending into it. It returns null for a null parent or when nothing
            // matches.
            if (parent == null)
                return null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T t)
                    return t;

                var childOfChild = FindChild<T>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {

        }

        private void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }
    }
}
