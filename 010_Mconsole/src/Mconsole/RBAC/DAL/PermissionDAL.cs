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
            using (var db = RBACDataBase.Open())
            {
                return db.Table<Permission>().FirstOrDefault(p => p.PermissionCode == permissionCode);
            }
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
            // All or nothing: one refused row rolls the whole list back.
            try
            {
                using (var db = RBACDataBase.Open())
                {
                    db.InsertAll(permissions);
                    return true;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// 删除权限项
        /// </summary>
        public bool Delete(int permissionId)
        {
            using (var db = RBACDataBase.Open())
            {
                return db.Delete<Permission>(permissionId) > 0;
            }
        }
    }
}
