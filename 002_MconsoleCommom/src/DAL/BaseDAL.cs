using AppHelper;
using DevOperate;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public class BaseDAL
    {
        /// <summary>
        /// Public and not readonly, so reassigning it redirects only callers that read this field.
        /// DAL classes that pass the literal file name keep the old database.
        /// </summary>
        public static string DataDBName = "DeviceListDataBase.db";
        public static string ThemeDBName = "ThemeDataBase.db";

        public static List<T> GetData<T>(string dataBaseName, string tableName) where T : class, new()
        {
            return null;
        }


        public static bool Execute(string dataBaseName, string sql)
        {
            return true;
        }

        public static bool BatchInsert<T>(string dataBaseName, IEnumerable<T> items)
        {
            return true;
        }
        /// <summary>
        ///不规范查询 用不
        /// </summary>
        public static List<T> GetDataALL<T>(string dataBaseName, string tableName) where T : class, new()
        {
            return null;
        }

        public static List<T> GetData<T>(string dataBaseName, string tableName, string sql) where T : class, new()
        {
            return null;
        }
    }
}
