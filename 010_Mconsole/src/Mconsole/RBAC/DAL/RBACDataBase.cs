/*
 * Opens connections to the RBAC SQLite file and creates its tables the first time each path is
 * opened. The caller owns the returned connection and must dispose it.
 */
using Calvonia.RBAC.Common.Helpers;
using Mconsole.RBAC.Models;
using SQLite;
using System;
using System.IO;

namespace Mconsole.RBAC.DAL
{
    /// <summary>
    /// 权限数据库：用户、角色、权限及关联表存放在主程序的 system.db 中，文件或表不存在时创建
    /// </summary>
    public static class RBACDataBase
    {
        /// <summary>
        /// The path whose tables were last ensured. Setting DBPath to another file makes the next
        /// Open ensure that file's tables.
        /// </summary>
        private static string _checkedPath;

        /// <summary>
        /// 数据库文件路径
        /// </summary>
        public static string DBPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system.db");

        /// <summary>
        /// 打开连接，首次打开时建表
        /// </summary>
        public static SQLiteConnection Open()
        {
            var db = new SQLiteConnection(DBPath);
            if (_checkedPath != DBPath)
            {
                db.CreateTable<User>();
                db.CreateTable<Role>();
                db.CreateTable<Permission>();
                db.CreateTable<RolePermission>();
                db.CreateTable<UserRole>();
                db.CreateTable<ElementPermission>();
                db.CreateTable<ConfigItem>();
                // Recorded only after every table call succeeds, so a failure is retried on the
                // next Open.
                _checkedPath = DBPath;
            }
            return db;
        }
    }
}
