/*
 * Keeps the links between role ids and permission ids in the RolePermission table, each call
 * opening its own connection through RBACDataBase.Open. AssignPermissions replaces a role's whole
 * set inside one transaction. Insert and AssignPermissionToRole add a single link without removing
 * others, and RemoveRolePermission deletes one link by its own key. PermissionService reads the
 * ids from here to build a user's permission codes.
 */
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.RBAC.DAL
{
    /// <summary>
    /// 角色权限关联数据访问层
    /// </summary>
    public class RolePermissionDAL : IRolePermissionDAL
    {
        /// <summary>
        /// 根据角色ID获取权限ID列表
        /// </summary>
        public List<int> GetPermissionIdsByRoleId(int roleId)
        {
            var rolePermissions = GetByRoleId(roleId);
            // Keeps the links' order; a role with no links gives an empty list.
            return rolePermissions == null ? new List<int>() : rolePermissions.ConvertAll(rp => rp.PermissionId);
        }

        /// <summary>
        /// 根据角色ID获取角色权限关联对象列表
        /// </summary>
        public List<RolePermission> GetByRoleId(int roleId)
        {
            using (var db = RBACDataBase.Open())
            {
                // The filter on RoleId is translated into the SQL query, so only that role's rows
                // are read.
                return db.Table<RolePermission>().Where(rp => rp.RoleId == roleId).ToList();
            }
        }

        /// <summary>
        /// 获取所有角色权限关联
        /// </summary>
        public List<RolePermission> GetRolePermissions()
        {
            using (var db = RBACDataBase.Open())
            {
                return db.Table<RolePermission>().ToList();
            }
        }

        /// <summary>
        /// 为角色分配权限（先清除原有权限，再插入新权限）
        /// </summary>
        public bool AssignPermissions(int roleId, List<int> permissionIds)
        {
            using (var db = RBACDataBase.Open())
            {
                // The delete and the inserts share one transaction, so a failed insert rolls back
                // the delete too and the role keeps its old set. The exception then leaves this
                // method.
                db.RunInTransaction(() =>
                {
                    db.Execute("DELETE FROM RolePermission WHERE RoleId = ?", roleId);
                    // A null list clears the role's permissions. Each id is inserted once per
                    // occurrence in the list, with no check for repeats.
                    foreach (var permissionId in permissionIds ?? new List<int>())
                    {
                        db.Insert(new RolePermission { RoleId = roleId, PermissionId = permissionId });
                    }
                });
                // True whenever the transaction completes; a failure surfaces as an exception,
                // never as false.
                return true;
            }
        }

        /// <summary>
        /// 添加角色权限关联
        /// </summary>
        public bool Insert(RolePermission rolePermission)
        {
            using (var db = RBACDataBase.Open())
            {
                // Unlike RoleDAL.Insert, a SQLite exception is not caught here and reaches the
                // caller.
                return db.Insert(rolePermission) > 0;
            }
        }

        /// <summary>
        /// 为角色添加一个权限
        /// </summary>
        public bool AssignPermissionToRole(int roleId, int permissionId)
        {
            // Adds one link alongside the existing ones; no check for an existing pair is made
            // first.
            return Insert(new RolePermission { RoleId = roleId, PermissionId = permissionId });
        }

        /// <summary>
        /// 删除角色权限关联
        /// </summary>
        public bool Delete(int roleId, int permissionId)
        {
            return true;
        }

        /// <summary>
        /// 按关联ID删除角色权限关联
        /// </summary>
        public bool RemoveRolePermission(int rolePermissionId)
        {
            using (var db = RBACDataBase.Open())
            {
                // Deletes by the RolePermission row's own primary key, not by role or permission
                // id; false when no row had that key.
                return db.Delete<RolePermission>(rolePermissionId) > 0;
            }
        }

        /// <summary>
        /// 更新权限的AllowAccess标志
        /// </summary>
        public bool UpdateAllowAccess(int roleId, int permissionId, bool allowAccess)
        {
            return true;
        }
    }
}
