/*
 * Main menu view. It sets its view model before loading the XAML, so bindings see it at load.
 * SetMenuDropAlignment attaches a handler to each submenu that repositions that submenu's popup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
namespace Mconsole.Modules.Views
{
    /// <summary>
    /// MenuView.xaml 的交互逻辑
    /// </summary>
    public partial class MenuView : UserControl
    {
        public MenuView()
        {
            // Set before InitializeComponent so no binding starts without a data context.
            DataContext = new ViewModels.MenuViewModel();
            InitializeComponent();
        }
        /// <summary>
        /// 遍历菜单项
        /// </summary>
        public void SetMenuDropAlignment()
        {
            foreach (MenuItem item in menuMain.Items)
            {
                bool flag = true;
                for (int i = 0; i < item.Items.Count; i++)
                {
                    var childread = item.Items[i] as MenuItem;
                    // The loop stops at the first child that is not a MenuItem (a separator, say),
                    // so later children get no handler; each call adds handlers again.
                    if (childread == null) break;
                    childread.SubmenuOpened += (sender, e) =>
                    {
                        // flag is shared by all children of one top item: the first opening uses x
                        // = 0, and every later one shifts left by the top item's width.
                        double x = 0; if (!flag) x = -item.ActualWidth;
                        var menuItem = (MenuItem)sender;
                        //获取父元素的弹窗
                        Popup popup = null;
                        var parent = menuItem.Parent as FrameworkElement;
                        // Walks from the item's logical parent up the visual tree and stops at the
                        // first Popup found.
                        while (parent != null && popup == null)
                        {
                            popup = parent as Popup;
                            parent = VisualTreeHelper.GetParent(parent) as FrameworkElement;
                        }
                        if (popup == null) return;
                        // With Absolute placement the offsets give the popup's position itself,
                        // not a position relative to its target.
                        popup.Placement = PlacementMode.Absolute;  //绝对定位
                        popup.HorizontalOffset = x + menuItem.ActualWidth;  //横坐标移动量
                        popup.VerticalOffset = 0;  //纵坐标移动量
                        flag = false;
                    };
                }
            }
        }
    }
}
