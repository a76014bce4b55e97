using System.Collections.Generic;
using Mconsole.RBAC.Models;


namespace Mconsole.RBAC.Interface
{
    // 角色权限关联数据访问接口
    public interface IRolePermissionDAL
    {
        // 根据角色ID获取关联的权限ID列表
        List<int> GetPermissionIdsByRoleId(int roleId);

        // 根据角色ID获取完整的角色权限关联列表（包含是否有权限）
        List<RolePermission> GetByRoleId(int roleId);

        // 获取所有角色权限关联
        List<RolePermission> GetRolePermissions();

        // 为角色分配权限
        bool AssignPermissions(int roleId, List<int> permissionIds);

        // 插入角色权限关联
        bool Insert(RolePermission rolePermission);

        // 为角色添加一个权限
        bool AssignPermissionToRole(int roleId, int permissionId);

        // 按关联ID移除角色权限关联
        bool RemoveRolePermission(int rolePermissionId);

        // 移除角色权限关联
        bool Delete(int roleId, int permissionId);

        /// <summary>
        /// 更新角色权限的允许状态
        /// </summary>
        bool UpdateAllowAccess(int roleId, int permissionId, bool allowAccess);
    }
}
