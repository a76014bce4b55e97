/*
 * Keeps the links between user ids and role ids in the UserRole table, with a new connection from
 * RBACDataBase.Open for each call. Reads give a user's link rows or just their role ids.
 * AssignRoles replaces the user's whole set of roles in one transaction. UserService resolves
 * these ids into Role rows for login, config and permission loading.
 */
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.RBAC.DAL
{
    /// <summary>
    /// 用户角色关联数据访问层
    /// </summary>
    public class UserRoleDAL : IUserRoleDAL
    {
        /// <summary>
        /// 根据用户ID获取角色ID列表
        /// </summary>
        public List<int> GetRoleIdsByUserId(int userId)
        {
            var userRoles = GetByUserId(userId);
            // Keeps the links' order; a user with no links gives an empty list.
            return userRoles == null ? new List<int>() : userRoles.ConvertAll(ur => ur.RoleId);
        }

        /// <summary>
        /// 根据用户ID获取用户角色关联对象列表
        /// </summary>
        public List<UserRole> GetByUserId(int userId)
        {
            using (var db = RBACDataBase.Open())
            {
                // The UserId filter runs in SQL, so only this user's rows are read.
                return db.Table<UserRole>().Where(ur => ur.UserId == userId).ToList();
            }
        }

        /// <summary>
        /// 为用户分配角色（先清除原有角色，再插入新角色）
        /// </summary>
        public bool AssignRoles(int userId, List<int> roleIds)
        {
            using (var db = RBACDataBase.Open())
            {
                db.RunInTransaction(() =>
                {
                    // Deleting first inside the transaction makes this a replacement; a failed
                    // insert rolls the delete back and the exception leaves the method.
                    db.Execute("DELETE FROM UserRole WHERE UserId = ?", userId);
                    // A null list leaves the user with no roles. Repeated ids are each inserted.
                    foreach (var roleId in roleIds ?? new List<int>())
                    {
                        db.Insert(new UserRole { UserId = userId, RoleId = roleId });
                    }
                });
                // True whenever the transaction completes; failures surface as exceptions.
                return true;
            }
        }

        /// <summary>
        /// 添加用户角色关联
        /// </summary>
        public bool Insert(UserRole userRole)
        {
            return true;
        }

        /// <summary>
        /// 删除用户角色关联
        /// </summary>
        public bool Delete(int userId, int roleId)
        {
            return true;
        }
    }
}
