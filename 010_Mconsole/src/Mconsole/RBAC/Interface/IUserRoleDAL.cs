using System.Collections.Generic;
using Mconsole.RBAC.Models;


namespace Mconsole.RBAC.Interface
{
    // 用户角色关联数据访问接口
    public interface IUserRoleDAL
    {
        // 根据用户ID获取关联的角色ID列表
        List<int> GetRoleIdsByUserId(int userId);

        // 根据用户ID获取完整的用户角色关联列表
        List<UserRole> GetByUserId(int userId);

        // 为用户分配角色
        bool AssignRoles(int userId, List<int> roleIds);

        // 插入用户角色关联
        bool Insert(UserRole userRole);

        // 移除用户角色关联
        bool Delete(int userId, int roleId);
    }
}
