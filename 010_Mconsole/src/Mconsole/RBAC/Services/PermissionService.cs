/*
 * Answers permission checks for the logged-in user by turning the user's roles into a set of
 * permission codes, cached per username. The codes are built from UserService's roles, then
 * RolePermission ids, then rows of the Permission table. The cache fills on the first lookup for a
 * name. It empties through the Refresh methods, or when the subscribed UserPermissionChangedEvent
 * names the current user. A second family of HasPermission overloads checks interface elements by
 * role name through PermissionManager and never touches the cache. InitializeDatabase seeds
 * default permission rows into an empty table.
 */
using Calvonia.RBAC.Common.Helpers;
using Mconsole.RBAC.DAL;
using Mconsole.RBAC.Events;
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Mconsole.RBAC.Services
{
    /// <summary>
    /// 权限服务实现类
    /// </summary>
    public class PermissionService : IPermissionService
    {
        private readonly IPermissionDAL _permissionDAL;
        private readonly IRolePermissionDAL _rolePermissionDAL;
        private readonly IUserRoleDAL _userRoleDAL;
        private readonly IUserService _userService;
        private readonly Prism.Events.IEventAggregator _eventAggregator;
        /// <summary>
        /// Keyed by username, each entry lives until a Refresh call, so role or permission edits
        /// stay unseen by a user already cached.
        /// </summary>
        private Dictionary<string, HashSet<string>> _userPermissionsCache = new Dictionary<string, HashSet<string>>();

        public PermissionService(
            IPermissionDAL permissionDAL,
            IRolePermissionDAL rolePermissionDAL,
            IUserRoleDAL userRoleDAL,
            IUserService userService,
            Prism.Events.IEventAggregator eventAggregator)
        {
            _permissionDAL = permissionDAL;
            _rolePermissionDAL = rolePermissionDAL;
            _userRoleDAL = userRoleDAL;
            _userService = userService;
            _eventAggregator = eventAggregator;

            // Subscribed once per instance and never removed. Only an event naming the current
            // user acts, and it then clears the entries of every user.
            _eventAggregator.GetEvent<DevOperate.BLL.Events.UserPermissionChangedEvent>().Subscribe(args =>
            {
                if(_userService.CurrentUser != null && args.Username == _userService.CurrentUser.Username){
                    RefreshUserPermissions();
                }
            });
        }

        /// <summary>
        /// 判断当前用户是否拥有指定权限
        /// </summary>
        public bool HasPermission(string permissionCode)
        {
            // A null or empty code means no requirement, so it is allowed even with nobody logged
            // in.
            if (string.IsNullOrEmpty(permissionCode))
                return true;

            // An inactive user is denied every non-empty code, whatever the cache holds.
            if (_userService.CurrentUser == null || !_userService.CurrentUser.IsActive)
                return false;

            var permissions = GetUserPermissions();
            return permissions.Contains(permissionCode);
        }

        /// <summary>
        /// 判断当前用户的角色是否可使用指定界面元素
        /// </summary>
        public bool HasPermission(string elementType, string elementName)
        {
            // A null role means the check runs through all of the user's roles.
            return HasPermission(elementType, elementName, null);
        }

        /// <summary>
        /// 判断当前用户是否经由指定角色（null为其全部角色，可用逗号并列多个）可使用指定界面元素
        /// </summary>
        public bool HasPermission(string elementType, string elementName, string role)
        {
            if (_userService.CurrentUser == null || !_userService.CurrentUser.IsActive)
                return false;

            // Role names are read from the database on every call; this path does not use the code
            // cache.
            var userRoles = _userService.GetUserRoles(_userService.CurrentUser.UserId).Select(r => r.RoleName).ToList();
            // With "Admin,Operator", only names the user also holds are kept. Names are compared
            // exactly, so "Admin, Operator" keeps " Operator" with its space and misses the match.
            var roles = role == null ? userRoles : role.Split(',').Intersect(userRoles);
            // True if any remaining role grants the element; an empty intersection gives false.
            return roles.Any(r => PermissionManager.Instance.HasPermission(elementType, elementName, r));
        }

        /// <summary>
        /// 根据ID获取权限
        /// </summary>
        public Permission GetPermissionById(int permissionId)
        {
            // Reads the whole Permission table to find one id; null when none matches.
            return _permissionDAL.GetAllPermissions().FirstOrDefault(p => p.PermissionId == permissionId);
        }

        /// <summary>
        /// 判断当前用户是否拥有任意一个指定权限
        /// </summary>
        public bool HasAnyPermission(params string[] permissionCodes)
        {
            // No codes means nothing is required, so the result is true even with nobody logged
            // in.
            if (permissionCodes == null || permissionCodes.Length == 0)
                return true;

            if (_userService.CurrentUser == null || !_userService.CurrentUser.IsActive)
                return false;

            // Calls the username overload directly, sharing the same cache entries as
            // HasPermission.
            var permissions = GetUserPermissions(_userService.CurrentUser.Username);
            return permissionCodes.Any(code => permissions.Contains(code));
        }

        /// <summary>
        /// 判断当前用户是否拥有所有指定权限
        /// </summary>
        public bool HasAllPermissions(params string[] permissionCodes)
        {
            // The early return gives true for an empty list before the login check, as
            // HasAnyPermission does.
            if (permissionCodes == null || permissionCodes.Length == 0)
                return true;

            if (_userService.CurrentUser == null || !_userService.CurrentUser.IsActive)
                return false;

            var permissions = GetUserPermissions(_userService.CurrentUser.Username);
            return permissionCodes.All(code => permissions.Contains(code));
        }

        /// <summary>
        /// 获取当前用户的所有权限
        /// </summary>
        public IEnumerable<string> GetUserPermissions()
        {
            // Nobody logged in gives an empty set, not null.
            if (_userService.CurrentUser == null)
                return new HashSet<string>();

            return GetUserPermissions(_userService.CurrentUser.Username);
        }

        /// <summary>
        /// 获取指定用户的权限
        /// </summary>
        private HashSet<string> GetUserPermissions(string username)
        {
            HashSet<string> permissions;
            // On a miss the set is loaded from the database and stored. Later calls for the same
            // name return that stored set without querying.
            if (!_userPermissionsCache.TryGetValue(username, out permissions))
            {
                permissions = LoadUserPermissions(username);
                _userPermissionsCache[username] = permissions;
            }

            return permissions;
        }

        /// <summary>
        /// 从数据库加载用户权限
        /// </summary>
        private HashSet<string> LoadUserPermissions(string username)
        {
            // An unknown username gives an empty set, which is cached like any other result.
            var user = _userService.GetUserByUsername(username);
            var allPermissionCodes = new HashSet<string>();
            if (user == null)
                return allPermissionCodes;
            var roles = _userService.GetUserRoles(user.UserId).ToList();

            foreach (var role in roles)
            {
                // A permission granted by two roles is added once, since the set ignores
                // duplicates.
                var rolePermissionIds = _rolePermissionDAL.GetPermissionIdsByRoleId(role.RoleId);
                // The Permission table is read once per role. For 3 roles with 5 links each, that
                // is 3 table reads and 15 list searches.
                var allPermissions = _permissionDAL.GetAllPermissions();

                foreach (var permId in rolePermissionIds)
                {
                    // A permission id with no matching Permission row is skipped.
                    var permission = allPermissions.FirstOrDefault(p => p.PermissionId == permId);
                    if (permission != null)
                    {
                        allPermissionCodes.Add(permission.PermissionCode);
                    }
                }
            }

            return allPermissionCodes;
        }

        /// <summary>
        /// 刷新当前用户权限
        /// </summary>
        public void RefreshUserPermissions()
        {
            // Drops every user's entry, not only the current user's; the next check reloads from
            // the database.
            _userPermissionsCache.Clear();
        }

        /// <summary>
        /// 刷新当前用户权限
        /// </summary>
        public void RefreshCurrentUserPermissions()
        {
            // Removes only the current user's entry; other cached users keep theirs.
            if (_userService.CurrentUser != null)
                _userPermissionsCache.Remove(_userService.CurrentUser.Username);
        }

        /// <summary>
        /// 初始化数据库表和默认数据
        /// </summary>
        public void InitializeDatabase()
        {
            // Opening the database creates any missing table; the default permissions are loaded
            // only into an empty permission table.
            if (_permissionDAL.GetAllPermissions().Count == 0)
                LoadDefaultPermissions();
        }

        /// <summary>
        /// 加载默认权限
        /// </summary>
        public void LoadDefaultPermissions()
        {
            // Eight menu permissions, each with code, name, description, category and component.
            // They are inserted in this order.
            var defaultPermissions = new List<Permission>
            {
                new Permission { PermissionCode = "menu:BasicData:Customer", PermissionName = "业务往来单位", Description = "客户管理菜单权限", Category = "菜单", Component = "basicdata.Customer" },
                new Permission { PermissionCode = "menu:BasicData:Supplier", PermissionName = "供应商", Description = "供应商管理菜单权限", Category = "菜单", Component = "Supplier" },
                new Permission { PermissionCode = "menu:BasicData:UnitType", PermissionName = "单位类型", Description = "单位类型管理菜单权限", Category = "菜单", Component = "UnitType" },
                new Permission { PermissionCode = "menu:BasicData:PriceInfo", PermissionName = "报价信息", Description = "报价信息管理菜单权限", Category = "菜单", Component = "PriceInfo" },
                new Permission { PermissionCode = "menu:userManagement", PermissionName = "用户管理", Description = "用户管理菜单权限", Category = "菜单", Component = "UserManagement" },
                new Permission { PermissionCode = "menu:roleManagement", PermissionName = "角色管理", Description = "角色管理菜单权限", Category = "菜单", Component = "RoleManagement" },
                new Permission { PermissionCode = "menu:rolePermissionConfig", PermissionName = "权限配置", Description = "权限配置菜单权限", Category = "菜单", Component = "RolePermissionConfig" },
                new Permission { PermissionCode = "menu:productManage", PermissionName = "投标产品管理", Description = "投标产品管理菜单权限", Category = "菜单", Component = "ProductManage" }
            };

            foreach (var perm in defaultPermissions)
            {
                // The result is ignored: a code already present makes its Insert return false, and
                // the remaining rows are still tried.
                _permissionDAL.Insert(perm);
            }
        }
    }
}
