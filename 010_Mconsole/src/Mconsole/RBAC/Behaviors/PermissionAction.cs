using System.Windows;
using System.Windows.Controls;
using Mconsole.RBAC.Interface;


namespace Mconsole.RBAC.Behaviors
{
    /// <summary>
    /// How an element is restricted when the user lacks its permission: hidden from view, or shown
    /// but disabled.
    /// </summary>
    public enum PermissionAction
    {
        /// <summary>
        /// 隐藏
        /// </summary>
        Hide,
        /// <summary>
        /// 禁用
        /// </summary>
        Disable
    }
}
