/*
 * Reads and writes ElementPermission rows by their ElementKey, opening and disposing a connection
 * for each call. Writes report success as at least one changed row.
 */
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using SQLite;
using System.Collections.Generic;

namespace Mconsole.RBAC.DAL
{
    /// <summary>
    /// 界面元素权限数据访问层
    /// </summary>
    public class ElementPermissionDAL : IElementPermissionDAL
    {
        public List<ElementPermission> GetAll()
        {
            using (var db = RBACDataBase.Open())
            {
                return db.Table<ElementPermission>().ToList();
            }
        }

        public ElementPermission GetByElementKey(string elementKey)
        {
            using (var db = RBACDataBase.Open())
            {
                // Gives null when no row has that key.
                return db.Find<ElementPermission>(elementKey);
            }
        }

        public bool Insert(ElementPermission elementPermission)
        {
            try
            {
                using (var db = RBACDataBase.Open())
                {
                    return db.Insert(elementPermission) > 0;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        public bool Update(ElementPermission elementPermission)
        {
            using (var db = RBACDataBase.Open())
            {
                // Matches by primary key, so an unknown ElementKey changes no row and returns
                // false.
                return db.Update(elementPermission) > 0;
            }
        }

        public bool Delete(string elementKey)
        {
            using (var db = RBACDataBase.Open())
            {
                return db.Delete<ElementPermission>(elementKey) > 0;
            }
        }
    }
}
