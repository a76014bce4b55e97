using System.Collections.Generic;
using Mconsole.RBAC.Models;


namespace Mconsole.RBAC.Interface
{
    // 权限服务接口
    public interface IPermissionService
    {
        /// <summary>
        /// 判断当前用户是否具备指定权限
        /// </summary>
        bool HasPermission(string permissionCode);

        // 判断当前用户的角色是否可使用指定界面元素
        bool HasPermission(string elementType, string elementName);

        // 判断当前用户是否经由指定角色（可用逗号并列多个）可使用指定界面元素
        bool HasPermission(string elementType, string elementName, string role);

        // 根据ID获取权限
        Permission GetPermissionById(int permissionId);

        // 批量判断用户是否具备任意权限
        bool HasAnyPermission(params string[] permissionCodes);

        // 批量判断用户是否具备所有权限
        bool HasAllPermissions(params string[] permissionCodes);

        // 获取当前用户拥有的所有权限标识
        IEnumerable<string> GetUserPermissions();

        // 刷新用户权限缓存
        void RefreshUserPermissions();

        // 刷新当前用户的权限缓存
        void RefreshCurrentUserPermissions();

        // 初始化权限数据库
        void InitializeDatabase();

        // 初始化加载默认权限
        void LoadDefaultPermissions();
    }
}
