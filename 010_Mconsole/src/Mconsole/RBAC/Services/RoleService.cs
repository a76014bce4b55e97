/*
 * Role operations for the rest of the program, passed straight to RoleDAL for Role rows and to
 * RolePermissionDAL for the permissions linked to a role. The only logic added is the IsActive
 * filter in one GetAllRoles overload. Nothing here clears PermissionService's cache, so permission
 * changes made through this class reach a cached user only after a refresh there.
 */
using Mconsole.RBAC.DAL;
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Mconsole.RBAC.Services
{
    /// <summary>
    /// 角色服务实现类
    /// </summary>
    public class RoleService : IRoleService
    {
        private readonly IRoleDAL _roleDAL;
        private readonly IRolePermissionDAL _rolePermissionDAL;

        public RoleService(IRoleDAL roleDAL, IRolePermissionDAL rolePermissionDAL)
        {
            _roleDAL = roleDAL;
            _rolePermissionDAL = rolePermissionDAL;
        }

        /// <summary>
        /// 获取所有角色
        /// </summary>
        public IEnumerable<Role> GetAllRoles()
        {
            // Passes the data layer's result through unchanged.
            return _roleDAL.GetAllRoles();
        }

        /// <summary>
        /// 获取角色，includeInactive为false时只含启用的角色
        /// </summary>
        public IEnumerable<Role> GetAllRoles(bool includeInactive)
        {
            // With includeInactive true every role is kept; with false only those with IsActive
            // set. The result is built into a list at once.
            return _roleDAL.GetAllRoles().Where(r => includeInactive || r.IsActive).ToList();
        }

        /// <summary>
        /// 添加角色
        /// </summary>
        public bool CreateRole(Role role)
        {
            // Returns RoleDAL.Insert's result, which is false when SQLite rejects the row.
            return _roleDAL.Insert(role);
        }

        /// <summary>
        /// 删除角色
        /// </summary>
        public bool DeleteRole(int roleId)
        {
            // False when no role has the id; links naming the role are not touched.
            return _roleDAL.Delete(roleId);
        }

        /// <summary>
        /// 为角色分配权限
        /// </summary>
        public bool AssignPermissionsToRole(int roleId, List<int> permissionIds)
        {
            // Replaces the role's whole permission set in one transaction; a null list clears it.
            return _rolePermissionDAL.AssignPermissions(roleId, permissionIds);
        }

        /// <summary>
        /// 获取角色权限列表
        /// </summary>
        public IEnumerable<RolePermission> GetRolePermissions(int roleId)
        {
            // Returns the link rows rather than Permission objects; an unknown role gives an empty
            // list.
            return _rolePermissionDAL.GetByRoleId(roleId);
        }
    }
}
