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

        // 批量判断用户是否具备任意权限
        bool HasAnyPermission(params string[] permissionCodes);

        // 批量判断用户是否具备所有权限
        bool HasAllPermissions(params string[] permissionCodes);

        // 获取当前用户拥有的所有权限标识
        IEnumerable<string> GetUserPermissions();

        // 刷新用户权限缓存
        void RefreshUserPermissions();

        // 初始化权限数据库
        void InitializeDatabase();

        // 初始化加载默认权限
        void LoadDefaultPermissions();
    }
}
