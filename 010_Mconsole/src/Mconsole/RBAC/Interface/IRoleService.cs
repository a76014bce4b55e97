using System.Collections.Generic;
using Mconsole.RBAC.Models;

namespace Mconsole.RBAC.Interface
{
    // 角色服务接口
    public interface IRoleService
    {
        // 获取所有角色
        IEnumerable<Role> GetAllRoles();
        // 获取角色，includeInactive为false时只含启用的角色
        IEnumerable<Role> GetAllRoles(bool includeInactive);
        // 创建角色
        bool CreateRole(Role role);
        // 删除角色
        bool DeleteRole(int roleId);
        // 分配权限给角色
        bool AssignPermissionsToRole(int roleId, List<int> permissionIds);
        // 获取角色的权限（包含是否有权限信息）
        IEnumerable<RolePermission> GetRolePermissions(int roleId);
    }
}
