/*
 * Builds database connection strings from host, data source, user and password for each supported
 * database kind, and formats date input as a quoted literal for SQL. GetDBTypeString is the shared
 * builder. IniDBConnecting calls it with the ConnectString values, and DbOleCtrl's default
 * constructor calls it for the OleDb case.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    /// <summary>
    /// DbOpt 数据库操作类
    /// </summary>
    /// 
    public static class DbOpt
    {
        //数据了类型
        public static DataBaseUseType nowDataBaseType;
        /// <summary>
        /// 获取数据连接字符串
        /// </summary>
        /// <param name="SrvIP">主机名</param>
        /// <param name="DataSoure">连接数据源</param>
        /// <param name="User">用户名</param>
        /// <param name="Pass">密刘</param>
        /// <param name="CDB">数据库连接类型</param>
        /// <returns>返回可用的连接字符串</returns>
        //v2015.9
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDBTypeString(string SrvIP, string DataSoure, string User, string Pass, DataBaseUseType CDB)
        {
            string strRtn = "";
            // Odbc, and any value not listed, return "". DbOleCtrl's CurrentConnectString setter
            // rejects that empty string.
            switch (CDB)
            {
                case DataBaseUseType.OleServer:
                    // This branch uses only DataSoure; the host, user and password arguments are
                    // ignored.
                    strRtn = "provider=microsoft.jet.oledb.4.0;data source=";
                    strRtn += DataSoure;
                    break;
                case DataBaseUseType.SqlServer_Jet:
                    // The same as the SqlServer case below, with the named instance suffix added
                    // to the host. For example, host "h" becomes "server=h\SQLEXPRESS;uid=...".
                    strRtn = "server=" + SrvIP+ @"\SQLEXPRESS";
                    strRtn += ";uid=" + User + ";pwd=" + Pass;
                    strRtn +=  ";database=" + DataSoure;
                    break;
                case DataBaseUseType.SqlServer:
                    strRtn = "server=" + SrvIP;
                    strRtn += ";uid=" + User + ";pwd=" + Pass;
                    strRtn += ";database=" + DataSoure;
                    break;
                case DataBaseUseType.Odbc:
                    strRtn = "";
                    break;
                case DataBaseUseType.Oracle:
                    strRtn = "Data source=" + DataSoure + ";User Id=";
                    strRtn += User;
                    strRtn += ";Password=";
                    strRtn += Pass;
                    break;
            }
            return strRtn;
        }
        /// <summary>
        /// 时间数字串的标准化
        /// 将传入的参数进行解释为日期格式
        /// 返回的时间串表示带时分秒
        /// 反映到数据库可以进行正确的访问
        /// </summary>
        /// <param name="DateString">原始日期输入</param>
        /// <param name="dbt">数据库类型</param>
        /// <returns>返回的带时分秒的时间串</returns>
        //v2015.9
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDateString(string DateString, DataBaseUseType dbt)
        {
            // OleServer date literals are wrapped in "#"; every other database kind uses single
            // quotes.
            string quote;
            switch (dbt)
            {
                case DataBaseUseType.OleServer:
                    quote = "#";
                    break;
                default:
                    quote = "'";
                    break;
            }

            string strRtn = "";
            System.DateTime Stime = System.DateTime.Now;

            // Only 8 or 14 characters are accepted; any other length throws with the input in the
            // message. A null input throws on Length.
            if (DateString.Length == 8 || DateString.Length == 14)
            {
                // DateTime.Parse is tried first and follows the current culture. The starting
                // value Now is always replaced or an exception leaves the method.
                try { Stime = DateTime.Parse(DateString); }
                catch
                {
                    // The fallback reads the first 8 characters as yyyy, MM and dd, and the last 6
                    // characters of a 14-character input as HH, mm and ss.
                    try { Stime = DateTime.Parse(DateString.Substring(0, 4) + "/" + DateString.Substring(4, 2) + "/" + DateString.Substring(6, 2) + (DateString.Length == 14 ? " " + DateString.Substring(8, 2) + ":" + DateString.Substring(10, 2) + ":" + DateString.Substring(12, 2) : "")); }
                    catch { throw (new Exception("无法解析的时间格式！")); }
                }
            }
            else
            {
                throw (new Exception("无法解释的日期格式！" + DateString));
            }

            // An 8-character input has no time part, so the result shows 00:00:00.
            strRtn = quote + Stime.ToString("yyyy-MM-dd HH:mm:ss") + quote;
            return strRtn;
        }

        /// <summary>
        /// 一次性生成所有的数据库连接字符串
        /// </summary>
        /// <returns>返回字典类型的连接字符串</returns>
        //v2015.9
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<DataBaseUseType, string> IniDBConnecting()
        {
            //一次性生成所有的数据库连接
            string
                strSrvIP = ConnectString.IP1,
                strDsn = ConnectString.DSN1,
                strUID = ConnectString.UID1,
                strPWD = ConnectString.PWD1;
            
            Dictionary<DataBaseUseType, string> dbcs = new Dictionary<DataBaseUseType, string>();

            string conn;
            //客户端库连接SQL SERVER
            conn = GetDBTypeString(strSrvIP, strDsn, strUID, strPWD, DataBaseUseType.SqlServer);
            // The dictionary holds a single entry, for SqlServer.
            dbcs.Add(DataBaseUseType.SqlServer, conn);

            return dbcs;
        }
    }
}
