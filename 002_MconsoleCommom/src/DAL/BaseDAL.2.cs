using Mconsole.Commom.Services;
using Models;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public class BaseDAL
    {
        /// <summary>
        /// Database names are public static fields, so any code can reassign them and change where
        /// every later call reads.
        /// </summary>
        public static string DataDBName = "Data";
        public static string ThemeDBName = "Theme.dat";

        /// <summary>
        /// Always returns null whatever the table name; callers must check for null.
        /// </summary>
        public static List<T> GetData<T>(string dataBaseName,string tableName) where T : class, new()
        {
            return null;
        }

        /// <summary>
        /// Always reports success without running the given SQL.
        /// </summary>
        public static bool Execute(string dataBaseName, string sql)
        {
            return true;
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

        public static List<T> GetData<T>(string dataBaseName, string tableName, string sql) where T : class, new()
        {
            return null;
        }
    }
}
