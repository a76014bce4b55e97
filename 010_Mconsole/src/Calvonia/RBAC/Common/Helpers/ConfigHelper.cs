/*
 * Reads and writes RBAC settings as key–value rows of the RBACConfig table. Each call opens a new
 * connection and disposes it before returning.
 */
using Mconsole.RBAC.DAL;
using SQLite;

namespace Calvonia.RBAC.Common.Helpers
{
    /// <summary>
    /// 权限相关配置项（当前用户、角色、界面元素权限），以键值存放在权限数据库中
    /// </summary>
    public static class ConfigHelper
    {
        /// <summary>
        /// 读取配置，键不存在时返回null
        /// </summary>
        public static string Get(string key)
        {
            using (var db = RBACDataBase.Open())
            {
                return db.Find<ConfigItem>(key)?.Value;
            }
        }

        /// <summary>
        /// 写入配置
        /// </summary>
        public static void Set(string key, string value)
        {
            using (var db = RBACDataBase.Open())
            {
                // Writing an existing key replaces its row, so the last write wins.
                db.InsertOrReplace(new ConfigItem { Key = key, Value = value });
            }
        }
    }

    /// <summary>
    /// 配置项
    /// </summary>
    [Table("RBACConfig")]
    public class ConfigItem
    {
        /// <summary>
        /// As the primary key, each key holds at most one row.
        /// </summary>
        [PrimaryKey]
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
