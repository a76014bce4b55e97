/*
 * Holds one SQLite connection and runs queries, commands and bulk inserts through it, logging and
 * rethrowing any exception. A Connect overload, or a constructor with a path, must run before
 * Query, Execute, BatchInsert or Close, because they all use the connection those overloads
 * create. Each Connect replaces the stored path, password, connection string and connection.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    [Serializable]
    public class SqliteCtrl
    {
        private string _dbFilePath;
        private string _dbPassword;
        private SQLiteConnectionString _connectionString;
        private SQLiteConnection _connection;
        /// <summary>
        /// The shown code never creates this connection; only the setter assigns it. Close checks
        /// it for null.
        /// </summary>
        private SQLiteAsyncConnection _asyncConnection;
        public string DBFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dbFilePath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _dbFilePath = value; }
        }
        public string DBPassword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dbPassword; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _dbPassword = value; }
        }
        public SQLiteConnectionString ConnectionString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _connectionString; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _connectionString = value; }
        }
        public SQLiteConnection Connection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _connection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _connection = value; }
        }
        public SQLiteAsyncConnection AsyncConnection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _asyncConnection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _asyncConnection = value; }
        }

        /// <summary>
        /// Leaves every field null, so Connect must be called before any query.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqliteCtrl()
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqliteCtrl(string path)
        {
            Connect(path);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqliteCtrl(string path, string password)
        {
            Connect(path, password);
        }

        /// <summary>
        /// 无参数情况下初始化数据库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect()
        {
            this.DBFilePath = ConnectString.SqlitePath;
            // The parameterless overload passes "" as the password, while Connect(string) below
            // passes null.
            this.DBPassword = "";

            this._connectionString = new SQLiteConnectionString(this.DBFilePath, true, this.DBPassword);
            this._connection = new SQLiteConnection(this.ConnectionString);
        }
        /// <summary>
        /// 无密码设定时初始化数据库
        /// </summary>
        /// <param name="path">数据库文件路径</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect(string path)
        {
            this.DBFilePath = path;
            // Uses the same true flag as the other overloads; only the password argument differs.
            this.DBPassword = null;

            this._connectionString = new SQLiteConnectionString(this.DBFilePath, true, this.DBPassword);
            this._connection = new SQLiteConnection(this.ConnectionString);
        }
        /// <summary>
        /// 查询结果以列表形式返回
        /// </summary> 
        /// <typeparam name="T">对象类型参数</typeparam>
        /// <param name="sql">sql语句</param>
        /// <returns>查询结果列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<T> Query<T>(string sql) where T:class,new()
        {
            List<T> res;
            try
            {
                // Rows are mapped onto T by the SQLite library, which is why T needs a public
                // parameterless constructor.
                res = this.Connection.Query<T>(sql);
            }
            catch(Exception e)
            {
                LogHelper.Error("执行SQL语句异常：\n" + e.Message);
                throw;
            }
            return res;
        }
        /// <summary>
        /// 执行sql语句
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>执行返回状态</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Execute(string sql)
        {
            int state;
            try
            {
                state = this.Connection.Execute(sql);
            }
            catch (Exception e)
            {
                LogHelper.Error("执行SQL语句异常：\n"+e.Message);
                throw;
            }
            // Execute returns the number of changed rows, so a statement that changes no rows
            // still reports true. Failures surface as exceptions, not false.
            return state >= 0;
        }
        /// <summary>
        /// 将数据批量插入到数据库表中
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        /// <param name="items">表数据列表</param>
        /// <returns>操作是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool BatchInsert<T>(IEnumerable<T> items)
        {
            int state;
            try
            {
                state = this.Connection.InsertAll(items);
            }
            catch(Exception e)
            {
                LogHelper.Error("插入表数据异常：\n"+ e.Message);
                throw;
            }
            // An empty sequence inserts 0 rows and returns false, even though nothing failed.
            return state>0;
        }

        /// <summary>
        /// 指定的数据库文件并连接数据库
        /// </summary>
        /// <param name="path">数据库文件路径</param>
        /// <param name="password">数据库文件密码</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect(string path, string password)
        {
            this.DBFilePath = path;
            this.DBPassword = password;

            this.ConnectionString = new SQLiteConnectionString(this.DBFilePath, true, this.DBPassword);
            this.Connection = new SQLiteConnection(this.ConnectionString);
        }
        /// <summary>
        /// 关闭数据库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            // Throws if no Connect has run, because _connection is null. The async close is
            // started but not awaited.
            this._connection.Close();
            if (this._asyncConnection != null)
                this._asyncConnection.CloseAsync();
        }
    }
}
