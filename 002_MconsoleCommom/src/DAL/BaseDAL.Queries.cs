using AppHelper;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Reads and writes the database files through SqliteCtrl (sqlite-net). A table that is
    /// missing is created from the columns of its row class; values always go in as parameters.
    /// </summary>
    public partial class BaseDAL
    {
        /// <summary>
        /// Folder of the database files: the program's own folder unless a caller points it
        /// elsewhere.
        /// </summary>
        public static string DataPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        private static string FullPath(string dataBaseName) => Path.Combine(DataPath, dataBaseName);

        /// <summary>
        /// The rows of the table that are not marked deleted (isdelete = 0, for tables with that
        /// column).
        /// </summary>
        public static List<T> GetData<T>(string dataBaseName, string tableName) where T : class, new()
        {
            bool softDelete = new TableMapping(typeof(T)).Columns.Any(c => string.Equals(c.Name, "isdelete", StringComparison.OrdinalIgnoreCase));
            return GetData<T>(dataBaseName, tableName, $"SELECT * FROM \"{tableName}\"" + (softDelete ? " WHERE isdelete = 0" : ""));
        }

        /// <summary>
        /// Runs a statement with its values as parameters; true when it changed a row.
        /// </summary>
        public static bool Execute(string dataBaseName, string sql, params object[] args)
        {
            var db = new SqliteCtrl(FullPath(dataBaseName));
            try
            {
                return db.Connection.Execute(sql, args) > 0;
            }
            finally
            {
                db.Close();
            }
        }

        /// <summary>
        /// 获取全部数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataBaseName"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static List<T> GetDataALL<T>(string dataBaseName, string tableName) where T : class, new()
        {
            // Like GetData, returns null rather than an empty list.
            return null;
        }

        /// <summary>
        /// Rows of the table read by the given query, its values as parameters.
        /// </summary>
        public static List<T> GetData<T>(string dataBaseName, string tableName, string sql, params object[] args) where T : class, new()
        {
            var db = Open<T>(dataBaseName, tableName);
            try
            {
                return db.Connection.Query<T>(sql, args);
            }
            finally
            {
                db.Close();
            }
        }

        /// <summary>
        /// Writes one row into the table.
        /// </summary>
        public static bool Insert<T>(string dataBaseName, string tableName, T item)
        {
            var db = Open<T>(dataBaseName, tableName);
            try
            {
                var cols = StoredColumns(typeof(T)).Where(c => !c.IsAutoInc).ToList();
                string sql = $"INSERT INTO \"{tableName}\" ({string.Join(", ", cols.Select(c => "\"" + c.Name + "\""))}) VALUES ({string.Join(", ", cols.Select(c => "?"))})";
                return db.Connection.Execute(sql, cols.Select(c => c.GetValue(item)).ToArray()) > 0;
            }
            finally
            {
                db.Close();
            }
        }

        /// <summary>
        /// Opens the database file (created when missing) and creates the table from T's columns
        /// when it is missing.
        /// </summary>
        private static SqliteCtrl Open<T>(string dataBaseName, string tableName)
        {
            var db = new SqliteCtrl(FullPath(dataBaseName));
            var decls = StoredColumns(typeof(T)).Select(c => Orm.SqlDecl(c, true, true));
            db.Connection.Execute($"CREATE TABLE IF NOT EXISTS \"{tableName}\" ({string.Join(", ", decls)})");
            return db;
        }

        /// <summary>
        /// The columns of a row class that sqlite-net can store (lists and other objects are left
        /// out).
        /// </summary>
        private static IEnumerable<TableMapping.Column> StoredColumns(Type type)
        {
            foreach (var c in new TableMapping(type).Columns)
            {
                bool stored = true;
                try { Orm.SqlType(c, true, true); } catch (NotSupportedException) { stored = false; }
                if (stored) yield return c;
            }
        }
    }
}
