/*
 * Role data access contract: list roles, find one by ID or name, and insert, update or delete
 * them.
 */
using System.Collections.Generic;
using Mconsole.RBAC.Models;

namespace Mconsole.RBAC.Interface
{
    // 角色数据访问接口
    public interface IRoleDAL
    {
        // 获取所有角色
        List<Role> GetAllRoles();

        // 根据角色ID获取角色
        Role GetById(int roleId);

        // 根据角色名获取角色
        Role GetByName(string roleName);

        // 插入角色
        bool Insert(Role role);

        // 删除角色
        bool Delete(int roleId);

        /// <summary>
        /// Saves changes to an existing role and returns a success flag, like Insert and Delete.
        /// </summary>
        bool Update(Role role);
    }
}
