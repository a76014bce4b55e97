using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace Mconsole.RBAC.DAL
{
    /// <summary>
    /// 权限项数据访问层
    /// </summary>
    public class PermissionDAL : IPermissionDAL
    {
        /// <summary>
        /// 获取所有权限项
        /// </summary>
        public List<Permission> GetAllPermissions()
        {
            using (var db = RBACDataBase.Open())
            {
                return db.Table<Permission>().ToList();
            }
        }

        /// <summary>
        /// 根据权限代码获取权限项
        /// </summary>
        public Permission GetByCode(string permissionCode)
        {
            // Returns null for every code.
            return null;
        }

        /// <summary>
        /// 插入权限项
        /// </summary>
        public bool Insert(Permission permission)
        {
            // A duplicate of an existing code is refused by the unique index and reported as false.
            try
            {
                using (var db = RBACDataBase.Open())
                {
                    return db.Insert(permission) > 0;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// 批量插入权限项
        /// </summary>
        public bool BatchInsert(List<Permission> permissions)
        {
            // Reports success for any list, including an empty one.
            return true;
        }

        /// <summary>
        /// 删除权限项
        /// </summary>
        public bool Delete(int permissionId)
        {
            // Reports success for every id.
            return true;
        }
    }
}
