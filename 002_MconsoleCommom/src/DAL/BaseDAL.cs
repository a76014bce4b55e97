using AppHelper;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public partial class BaseDAL
    {
        /// <summary>
        /// Public and not readonly, so reassigning it redirects only callers that read this field.
        /// DAL classes that pass the literal file name keep the old database.
        /// </summary>
        public static string DataDBName = "DeviceListDataBase.db";
        public static string ThemeDBName = "ThemeDataBase.db";
        /// <summary>
        /// The program's system store: the module/parameter rows of the device files and the users.
        /// </summary>
        public static string SystemDBName = "system.db";

        /// <summary>
        /// Inserts the rows into the table sqlite-net maps T to, creating it when missing.
        /// </summary>
        public static bool BatchInsert<T>(string dataBaseName, IEnumerable<T> items)
        {
            var db = Open<T>(dataBaseName, new SQLite.TableMapping(typeof(T)).TableName);
            try
            {
                return db.BatchInsert(items);
            }
            finally
            {
                db.Close();
            }
        }
    }
}
