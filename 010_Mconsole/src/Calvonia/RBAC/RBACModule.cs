using System.Windows;
using Prism.Ioc;
using Prism.Modularity;
using Mconsole.RBAC.DAL;
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Services;
using Calvonia.RBAC.ViewModels;
using Calvonia.RBAC.Views;
using Calvonia.RBAC.Common.Helpers;

namespace Calvonia.RBAC
{
    /// <summary>
    /// Prism module that registers the RBAC services as singletons and seeds default UI rights for
    /// Admin and Root.
    /// </summary>
    public class RBACModule : IModule
    {
        /// <summary>
        /// Only the current "UserRole" config value receives defaults, and only when it is exactly
        /// "Admin" or "Root"; any other role, or an empty value, gets nothing here.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
            // Creates the tables and default permissions on first start
            containerProvider.Resolve<IPermissionService>().InitializeDatabase();

            // Initialize permissions when module is loaded
            var permissionManager = PermissionManager.Instance;

            // Initialize permissions with default values if needed
            if (ConfigHelper.Get("UserRole") == "Admin" || ConfigHelper.Get("UserRole") == "Root")
            {
                // Check if permissions are already configured
                string deleteButtonUi = ConfigHelper.Get("Permission:Ui:DeleteButton");
                // An empty or missing key is read as "not yet configured", so a saved value of
                // either kind is never overwritten on later loads.
                string editButtonUi = ConfigHelper.Get("Permission:Ui:EditButton");

                // Only set default permissions if they haven't been configured yet
                if (string.IsNullOrEmpty(deleteButtonUi))
                {
                    // The role is re-read from config rather than taken from a constant, so the
                    // default goes to whichever of Admin or Root is active.
                    permissionManager.SetElementPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.DELETE_BUTTON,
                        ConfigHelper.Get("UserRole"),
                        true
                    );
                }

                // Checked separately from the delete key, so one button can receive a default
                // while the other keeps its stored value.
                if (string.IsNullOrEmpty(editButtonUi))
                {
                    permissionManager.SetElementPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.EDIT_BUTTON,
                        ConfigHelper.Get("UserRole"),
                        true
                    );
                }
            }
        }

        /// <summary>
        /// The services and data access classes are singletons, so every view model resolved from the
        /// container shares one instance of each.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Register services
            containerRegistry.RegisterSingleton<IRoleService, RoleService>();
            containerRegistry.RegisterSingleton<IUserService, UserService>();
            containerRegistry.RegisterSingleton<IPermissionService, PermissionService>();
            containerRegistry.RegisterSingleton<IElementPermissionService, ElementPermissionService>();
            containerRegistry.RegisterSingleton<IUserRoleDAL, UserRoleDAL>();
            containerRegistry.RegisterSingleton<IUserDAL, UserDAL>();
            containerRegistry.RegisterSingleton<IRoleDAL, RoleDAL>();
            containerRegistry.RegisterSingleton<IPermissionDAL, PermissionDAL>();
            containerRegistry.RegisterSingleton<IRolePermissionDAL, RolePermissionDAL>();
            containerRegistry.RegisterSingleton<IElementPermissionDAL, ElementPermissionDAL>();

            containerRegistry.RegisterForNavigation<RolePermissionConfigView, RolePermissionConfigViewModel>();
        }
    }
}
