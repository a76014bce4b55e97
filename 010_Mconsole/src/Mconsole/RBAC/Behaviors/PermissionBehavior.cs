/*
 * Attached properties let XAML tag any UIElement with a permission code, and setting the code
 * checks the current user through the IPermissionService resolved from Prism's container. A held
 * code leaves the element visible and enabled. A missing one collapses it or only disables it, as
 * ActionOnDenied says, with Hide as the default. The check runs only when RequiredPermission
 * changes, so ActionOnDenied must already hold its value at that moment. A later change of user or
 * permissions is not reflected until the code is set again.
 */
using System.Windows;
using System.Windows.Controls;
using Mconsole.RBAC.Interface;
using Prism.Ioc;

namespace Mconsole.RBAC.Behaviors
{
    /// <summary>
    /// 权限控制附加属性
    /// </summary>
    public class PermissionBehavior : DependencyObject
    {
        /// <summary>
        /// Changing this value is the only trigger for a check; the registered callback does the
        /// work.
        /// </summary>
        public static readonly DependencyProperty RequiredPermissionProperty =
            DependencyProperty.RegisterAttached(
                "RequiredPermission",
                typeof(string),
                typeof(PermissionBehavior),
                new PropertyMetadata(null, OnRequiredPermissionChanged));

        /// <summary>
        /// Read only inside ApplyPermission, so setting it after RequiredPermission has no effect
        /// on an element already checked.
        /// </summary>
        public static readonly DependencyProperty ActionOnDeniedProperty =
            DependencyProperty.RegisterAttached(
                "ActionOnDenied",
                typeof(PermissionAction),
                typeof(PermissionBehavior),
                new PropertyMetadata(PermissionAction.Hide));

        public static string GetRequiredPermission(DependencyObject obj)
        {
            return (string)obj.GetValue(RequiredPermissionProperty);
        }

        public static void SetRequiredPermission(DependencyObject obj, string value)
        {
            obj.SetValue(RequiredPermissionProperty, value);
        }

        public static PermissionAction GetActionOnDenied(DependencyObject obj)
        {
            return (PermissionAction)obj.GetValue(ActionOnDeniedProperty);
        }

        public static void SetActionOnDenied(DependencyObject obj, PermissionAction value)
        {
            obj.SetValue(ActionOnDeniedProperty, value);
        }

        private static void OnRequiredPermissionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Clearing the code to null matches no branch, so the element keeps the state the last
            // check gave it; an empty string is still checked, and PermissionService treats it as
            // allowed.
            if (d is UIElement element && e.NewValue is string permissionCode)
            {
                ApplyPermission(element, permissionCode);
            }
        }

        private static void ApplyPermission(UIElement element, string permissionCode)
        {
            // A held code shows and enables the element; a missing one hides or disables it as
            // ActionOnDenied says.
            bool allowed = ContainerLocator.Container.Resolve<IPermissionService>().HasPermission(permissionCode);
            // Any action other than Hide leaves a denied element visible but disabled.
            bool hide = !allowed && GetActionOnDenied(element) == PermissionAction.Hide;
            element.Visibility = hide ? Visibility.Collapsed : Visibility.Visible;
            element.IsEnabled = allowed;
        }
    }
}
