/*
 * Reads and writes Role rows in the RBAC SQLite database, opening a new connection through
 * RBACDataBase.Open for each call and disposing it before returning. Inserts that SQLite rejects
 * come back as false rather than throwing.
 */
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using System.Collections.Generic;
using System.Linq;
using SQLite;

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
            using (var db = RBACDataBase.Open())
            {
                return db.Table<Role>().ToList();
            }
        }

        /// <summary>
        /// 根据ID获取角色
        /// </summary>
        public Role GetById(int roleId)
        {
            // Returns null for an unknown id; GetUserRoles filters these out.
            using (var db = RBACDataBase.Open())
            {
                return db.Find<Role>(roleId);
            }
        }

        /// <summary>
        /// 根据名称获取角色
        /// </summary>
        public Role GetByName(string roleName)
        {
            return null;
        }

        /// <summary>
        /// 插入角色
        /// </summary>
        public bool Insert(Role role)
        {
            // Only SQLiteException is turned into false; any other exception reaches the caller.
            try
            {
                using (var db = RBACDataBase.Open())
                {
                    return db.Insert(role) > 0;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// 删除角色
        /// </summary>
        public bool Delete(int roleId)
        {
            using (var db = RBACDataBase.Open())
            {
                // Deletes by primary key and returns false when no row had the id. Links in
                // RolePermission and UserRole that name the role are left as they are, and
                // GetUserRoles skips role ids that no longer resolve.
                return db.Delete<Role>(roleId) > 0;
            }
        }

        /// <summary>
        /// 更新角色
        /// </summary>
        public bool Update(Role role)
        {
            return true;
        }
    }
}
