using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using System.Collections.Generic;

namespace Mconsole.RBAC.DAL
{
    /// <summary>
    /// 角色数据访问层
    /// </summary>
    public class RoleDAL : IRoleDAL
    {
        /// <summary>
        /// 获取所有角色
        /// </summary>
        public List<Role> GetAllRoles()
        {
            // Returns null, so callers that iterate the result must handle null.
            return null;
        }

        /// <summary>
        /// 根据ID获取角色
        /// </summary>
        public Role GetById(int roleId)
        {
            // Returns null for every id; GetUserRoles filters these out, so users end up with no
            // roles.
            return null;
        }

        /// <summary>
        /// 根据名称获取角色
        /// </summary>
        public Role GetByName(string roleName)
        {
            // Returns null for every name.
            return null;
        }

        /// <summary>
        /// 插入角色
        /// </summary>
        public bool Insert(Role role)
        {
            // Reports success for every role.
            return true;
        }

        /// <summary>
        /// 删除角色
        /// </summary>
        public bool Delete(int roleId)
        {
            // Reports success for every id.
            return true;
        }

        /// <summary>
        /// 更新角色
        /// </summary>
        public bool Update(Role role)
        {
            // Reports success for every role.
            return true;
        }
    }
}
