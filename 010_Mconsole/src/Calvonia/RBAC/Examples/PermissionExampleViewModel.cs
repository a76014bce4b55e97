using Calvonia.RBAC.Common.Helpers;
using Mconsole.RBAC.Interface;
using Calvonia.RBAC.ViewModels;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows;
using System.Windows.Input;

namespace Calvonia.RBAC.Examples
{
    /// <summary>
    /// Example ViewModel showing how to use the permission system
    /// </summary>
    public class PermissionExampleViewModel : BindableBase
    {
        /// <summary>
        /// Every check below goes through this service; the element type and name pairs come from
        /// shared constants.
        /// </summary>
        private readonly IPermissionService _permissionService;
        private readonly IElementPermissionService _elementService;
        private readonly IUserService _userService;

        private DelegateCommand _deleteCommand;
        private DelegateCommand _exportCommand;
        private DelegateCommand _saveCommand;
        private DelegateCommand _systemConfigCommand;

        /// <summary>
        /// The commands are built here, and only the delete command gets a real CanExecute check.
        /// </summary>
        public PermissionExampleViewModel(IPermissionService permissionService, IElementPermissionService elementService, IUserService userService)
        {
            _permissionService = permissionService;
            _elementService = elementService;
            _userService = userService;

            _deleteCommand = new DelegateCommand(ExecuteDelete, CanExecuteDelete);
            _exportCommand = new DelegateCommand(ExecuteExport, CanExecuteExport);
            _saveCommand = new DelegateCommand(ExecuteSave, CanExecuteSave);
            _systemConfigCommand = new DelegateCommand(ExecuteSystemConfig, CanExecuteSystemConfig);
        }

        // Example of how to check permissions in a ViewModel
        public bool HasDeletePermission => _permissionService.HasPermission(
            ElementTypeConstants.UI,
            ElementNameConstants.DELETE_BUTTON
        );

        // Example of how to check permissions in a ViewModel
        public bool HasEditPermission => _permissionService.HasPermission(
            ElementTypeConstants.UI,
            ElementNameConstants.EDIT_BUTTON
        );

        // Example of how to check role permissions
        public bool IsAdmin => _permissionService.HasPermission(
            ElementTypeConstants.UI,
            ElementNameConstants.MENU,
            RoleConstants.Admin
        );

        // Example of how to check if user is root
        public bool IsRoot => _permissionService.HasPermission(
            ElementTypeConstants.UI,
            ElementNameConstants.MENU,
            RoleConstants.Root
        );

        // Example of how to use permission constants directly
        public Visibility SystemSettingsVisibility => _permissionService.HasPermission(
            ElementTypeConstants.Common,
            ElementNameConstants.SYSTEM_CONFIG
        ) ? Visibility.Visible : Visibility.Collapsed;

        // Example of how to check multiple roles using combined constant
        public Visibility AdvancedFeaturesVisibility => (
            _permissionService.HasPermission(
                ElementTypeConstants.UI,
                ElementNameConstants.MENU,
                RoleConstants.AdminOrRoot  // Using combined constant
            ) || IsAdmin
        ) ? Visibility.Visible : Visibility.Collapsed;

        // Example of command that uses permission checks
        public ICommand DeleteCommand => _deleteCommand;

        // Alternative way to implement delete command with permission check inside the execute method
        private void ExecuteDelete()
        {
            // Additional check within execute method if needed
            if (!_permissionService.HasPermission(
                ElementTypeConstants.UI,
                ElementNameConstants.DELETE_BUTTON))
            {
                // Execute repeats the CanExecute check, so a direct Execute call that skips
                // CanExecute still does nothing without the right.
                return;
            }

            // Actual deletion logic would go here
        }

        /// <summary>
        /// Nothing in this class raises CanExecuteChanged, so the button state is read when it is
        /// first bound and not again after a permission change.
        /// </summary>
        private bool CanExecuteDelete()
        {
            return _permissionService.HasPermission(
                ElementTypeConstants.UI,
                ElementNameConstants.DELETE_BUTTON
            );
        }

        // Export command without external permission check
        public ICommand ExportCommand => _exportCommand;

        /// <summary>
        /// CanExecuteExport always returns true, so the export button stays enabled and this early
        /// return is the only gate.
        /// </summary>
        private void ExecuteExport()
        {
            // Permission check inside method body if needed
            if (!_permissionService.HasPermission(
                ElementTypeConstants.UI,
                ElementNameConstants.EXPORT_BUTTON))
            {
                return;
            }

            // Export logic would go here
        }

        // Save command without external permission check
        public ICommand SaveCommand => _saveCommand;

        /// <summary>
        /// Like export, save is gated only here, because CanExecuteSave always returns true.
        /// </summary>
        private void ExecuteSave()
        {
            // Permission check inside method body if needed
            if (!_permissionService.HasPermission(
                ElementTypeConstants.UI,
                ElementNameConstants.SAVE_BUTTON))
            {
                return;
            }

            // Save logic would go here
        }
        
        // System config command without external permission check
        public ICommand SystemConfigCommand => _systemConfigCommand;

        /// <summary>
        /// This uses the Common element type, not UI, so it reads a different permission entry than
        /// the button checks do.
        /// </summary>
        private void ExecuteSystemConfig()
        {
            // Permission check inside method body if needed
            if (!_permissionService.HasPermission(
                ElementTypeConstants.Common,
                ElementNameConstants.SYSTEM_CONFIG))
            {
                return;
            }

            // Show system config logic would go here
        }

        // Example of how to use permission checks in bindable collections
        public bool ShouldShowElement(string elementKey)
        {
            // Example of how to determine if an element should be visible based on permissions
            switch (elementKey)
            {
                // The keys are matched by exact, case-sensitive string comparison, and a misspelt
                // key falls through to the default.
                case "DeleteButton":
                    return _permissionService.HasPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.DELETE_BUTTON
                    );
                case "EditButton":
                    return _permissionService.HasPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.EDIT_BUTTON
                    );
                case "SystemSettings":
                    return _permissionService.HasPermission(
                        ElementTypeConstants.Common,
                        ElementNameConstants.SYSTEM_CONFIG
                    );
                // This passes the combined Admin-or-Root constant as the role argument instead of
                // checking each role separately.
                case "UserManagement":
                    // Allow for Admin or Root role
                    return _permissionService.HasPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.MENU,
                        RoleConstants.AdminOrRoot  // Using combined constant
                    );
                // An unknown key is shown by default, so a new element that is never added here is
                // visible to every role.
                default:
                    return true;
            }
        }

        // Example of how to enable/disable elements based on permissions
        public bool ShouldEnableElement(string elementKey)
        {
            // Example of how to determine if an element should be enabled based on permissions
            switch (elementKey)
            {
                case "SaveButton":
                    return _permissionService.HasPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.SAVE_BUTTON
                    );
                case "ExportFeature":
                    return _permissionService.HasPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.EXPORT_BUTTON
                    );
                // As with visibility, an unlisted key is enabled for every role.
                default:
                    return true;
            }
        }

        // Example of how to get user permissions info for display
        public string GetCurrentUserInfo()
        {
            // Either value may be null or empty when the config key is absent, and it is
            // interpolated as an empty string.
            string username = ConfigHelper.Get("CurrentUser");
            string role = ConfigHelper.Get("UserRole");

            return $"User: {username}, Role: {role}";
        }

        // Example of how to refresh permissions after role change
        public void RefreshPermissions()
        {
            // In Prism, always raise property changed to update bindings
            RaisePropertyChanged(nameof(HasDeletePermission));
            // Only the permission-derived properties are raised; the commands' CanExecute is not
            // re-evaluated.
            RaisePropertyChanged(nameof(HasEditPermission));
            RaisePropertyChanged(nameof(IsAdmin));
            RaisePropertyChanged(nameof(IsRoot));
            RaisePropertyChanged(nameof(SystemSettingsVisibility));
            RaisePropertyChanged(nameof(AdvancedFeaturesVisibility));
        }

        /// <summary>
        /// The device view permission is checked first, and the Admin or Root split only decides
        /// which loader runs.
        /// </summary>
        public void LoadData()
        {
            // 获取当前用户角色
            string userRole = ConfigHelper.Get("UserRole");

            // 获取当前用户信息（在实际系统中，这会通过认证系统获取）
            string currentUser = ConfigHelper.Get("CurrentUser");

            // 检查用户是否有查看设备的权限
            bool canViewDevices = _permissionService.HasPermission(
                ElementTypeConstants.Common,
                ElementNameConstants.VIEW_DEVICES
            );

            // A denied user sees the message and nothing is loaded.
            if (!canViewDevices)
            {
                // 如果没有权限，显示访问拒绝消息
                ShowAccessDeniedMessage();
                return;
            }

            // 加载设备数据
            // 在实际实现中，这里会调用服务来获取设备数据

            // 如果是管理员或根用户，显示所有设备
            if (userRole == RoleConstants.Admin || userRole == RoleConstants.Root)
            {
                // The role comes straight from config and is compared to the constants exactly, so
                // any other spelling goes down the own-devices path.
                LoadAllDevices();
            }
            else
            {
                // 对于普通用户，根据权限过滤设备
                LoadOwnDevices();
            }
        }

        private void LoadAllDevices()
        {
            // Admin users can see all devices
        }

        private void LoadOwnDevices()
        {
            // Regular users can only see their own devices
            string currentUser = ConfigHelper.Get("CurrentUser");
        }

        /// <summary>
        /// MessageBox is modal, so LoadData blocks until the message is dismissed.
        /// </summary>
        private void ShowAccessDeniedMessage()
        {
            MessageBox.Show("您没有权限查看设备列表！");
        }

        // Example of how to verify permissions before sensitive operations
        public bool VerifySensitiveOperation(string operationName)
        {
            // Check for specific sensitive operation permissions
            switch (operationName)
            {
                case "DeleteDevice":
                    return _permissionService.HasPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.DELETE_BUTTON
                    );
                case "ExportData":
                    return _permissionService.HasPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.EXPORT_BUTTON
                    );
                case "SystemConfigChange":
                    return _permissionService.HasPermission(
                        ElementTypeConstants.Common,
                        ElementNameConstants.SYSTEM_CONFIG
                    );
                // An unrecognised operation name falls back to the Admin-or-Root menu check rather
                // than being refused outright.
                default:
                    // For unknown operations, default to checking general admin permissions
                    return _permissionService.HasPermission(
                        ElementTypeConstants.UI,
                        ElementNameConstants.MENU,
                        RoleConstants.AdminOrRoot  // Using combined constant
                    );
            }
        }

        private bool CanExecuteExport()
        {
            return true;
        }

        private bool CanExecuteSave()
        {
            return true;
        }

        private bool CanExecuteSystemConfig()
        {
            return true;
        }
    }
}
