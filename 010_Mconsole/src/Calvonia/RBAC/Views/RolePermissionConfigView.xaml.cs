/*
 * WPF user control for role permission configuration; the view model arrives as DataContext from
 * the caller or Prism navigation, so the code-behind holds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using Calvonia.RBAC.ViewModels;

namespace Calvonia.RBAC.Views
{
    /// <summary>
    /// 角色权限配置视图
    /// </summary>
    public partial class RolePermissionConfigView : UserControl
    {
        public RolePermissionConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty handler, so selection changes take effect only through bindings.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // UI交互通常通过ViewModel处理，这里可以添加UI特定的交互逻辑
            // 或者使用MVVM模式完全避免这种直接事件处理
        }
    }
}
