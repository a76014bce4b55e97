/*
 * Wraps one OleDb connection and runs SQL through it, returning results as DataTable or DataSet
 * objects. Callers build the object, which stores a connection string, then call SqlConnect to
 * open sqlconn, then run any of the query methods, and finish with Close. Every query method
 * shares sqlconn and updates the same state fields: ws marks working or free, sqlerr keeps the
 * last SQL or error text, and usetime and lasttime count use. The list methods run all their
 * statements in one transaction on that connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    /// <summary>
    /// OleDb数据库控制
    /// </summary>
    [Serializable]
    public class DbOleCtrl : IDataBase
    {
        /// <summary>
        /// Set only through the CurrentConnectString setter, which the constructors use. SqlConnect
        /// and ReSqlConnect read it each time they build a new OleDbConnection.
        /// </summary>
        string connectstring;//数据连接字符串_当前连接字符串
        /// <summary>
        /// Null until SqlConnect succeeds. Every query method and Close dereference it, so one of
        /// the connect methods must run first.
        /// </summary>
        OleDbConnection sqlconn;// 数据存取工具_当前连接对象
        /// <summary>
        /// Working while a command runs and Free after it ends, whether it succeeded or failed.
        /// UnConnect after a failed open, DisConnect after Close. SetDBFree and SetDBWorking can
        /// also overwrite it by hand.
        /// </summary>
        WorkStat ws;
        /// <summary>
        /// Holds the SQL of the current call. After a failure it holds the exception text followed
        /// by that SQL.
        /// </summary>
        string sqlerr; //当前操作的SQL语句
        /// <summary>
        /// Incremented by both Esql overloads and by NoExecSql. OneExecSql and the list methods
        /// leave it unchanged.
        /// </summary>
        int usetime;	// 次数统计_当前数据库使用次数统计，控制多库时的负载均衡
        /// <summary>
        /// Set only by the two Esql overloads, at the start of each call, before the SQL runs.
        /// </summary>
        DateTime lasttime; // 时间记录_最后使用时间，控制多库时的负载均衡
        //命令超时时间
        int _CommandTimeout;
        //是否允许NULL值为allownull
        bool _AllowNullValue;
        #region 基本属性成员
        /// <summary>
        /// 当前使用的连接字符串
        /// </summary>
        public string CurrentConnectString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                return connectstring;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only the empty string is rejected. A null value is stored as it is.
                if (value == "")
                {
                    throw (new Exception("连接字符串没有设置！"));
                }
                connectstring = value;
            }
        }
        /// <summary>
        /// 返回当前连接对象
        /// </summary>
        public OleDbConnection CurrentSqlConnect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sqlconn; }
        }
        /// <summary>
        /// 返回连接到数据库的类型
        /// </summary>
        public DataBaseUseType DataBaseType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DataBaseUseType.OleServer; }
        }
        /// <summary>
        /// 返回当前SSQL操作的工作状态
        /// </summary>
        public WorkStat WorkState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ws; }
        }
        /// <summary>
        /// 返回当前Sql操作最后一条错误信息
        /// </summary>
        public string ErrorMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sqlerr; }
        }
        /// <summary>
        /// 返回当前数据库用次数
        /// 供IDLL对象进行负载均衡判断
        /// </summary>
        public int UseTimes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return usetime; }
        }
        /// <summary>
        /// 返回当前数据库最后一次使用的时间
        /// 供IDLL对象进行负载均衡判断
        /// </summary>
        public DateTime LastUseTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lasttime; }
        }
        /// <summary>
        /// 设置和读取CommandTimeout命令超时时间
        /// </summary>
        public int CommandTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _CommandTimeout; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _CommandTimeout = value; }
        }
        /// <summary>
        /// 设置和读取AllowNullValue是否允许NULL值
        /// </summary>
        public bool AllowNullValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _AllowNullValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _AllowNullValue = value; }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbOleCtrl()
        {
            // The OleServer branch of GetDBTypeString uses only the DSN1 value as the data source,
            // so IP1, UID1 and PWD1 do not reach the string. Assigning through the property makes
            // an empty result throw.
            this.CurrentConnectString = DbOpt.GetDBTypeString
                (
                ConnectString.IP1,
                ConnectString.DSN1,
                ConnectString.UID1,
                ConnectString.PWD1,
                DataBaseUseType.OleServer
                );
        }
        /// <summary>
        /// 带数据库连接字符串的构造函数
        /// 连接字符串来源自配置文件
        /// </summary>
        /// <param name="ConnectString">数据库连接字符串</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbOleCtrl(string ConnectString)
        {
            // The setter repeats this empty check. A null argument passes both checks.
            if (ConnectString == string.Empty)
            {
                throw (new Exception("连接字符串没有赋值..."));
            }
            else
            {
                this.CurrentConnectString = ConnectString;
            }
        }

        #endregion 构造函数

        #region 连接控制

        /// <summary>
        /// 初始化一个数据连接，使用当前数据对象
        /// </summary>
        /// <returns>返回true表示创建连接成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SqlConnect()
        {
            // This check throws before the try, so an empty string is neither logged nor recorded
            // in sqlerr.
            if (connectstring == "")
            {
                throw (new Exception("连接字符串没有赋值..."));
            }
            else
            {
                try
                {
                    // Each call builds a new connection object in sqlconn. ReSqlConnect is the
                    // variant that closes the old one first.
                    sqlconn = new OleDbConnection(connectstring);
                    sqlconn.Open();
                    ws = WorkStat.Free;
                }
                catch (Exception e)
                {
                    // The log line uses sqlerr as it stood before this call. Then the exception
                    // text is put in front of it, ws becomes UnConnect, and the exception is
                    // rethrown.
                    LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                    sqlerr = e.ToString() + "\n" + sqlerr;
                    ws = WorkStat.UnConnect;
                    throw;
                }
            }

            // The method only returns on success; every failure leaves through the throw.
            return true;
        }

        /// <summary>
        /// 首先关闭，然后重新连接数据库
        /// </summary>
        /// <returns>如果操作成功则返回true</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReSqlConnect()
        {
            if (connectstring == "")
            {
                throw (new Exception("连接字符串没有赋值..."));
            }
            else
            {
                try
                {
                    // Close reads sqlconn.State, so an earlier SqlConnect must have set sqlconn.
                    // On a fresh object the resulting null reference exception lands in the catch
                    // below and is rethrown.
                    this.Close();
                    sqlconn = new OleDbConnection(connectstring);
                    sqlconn.Open();
                    ws = WorkStat.Free;
                }
                catch (Exception e)
                {
                    LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                    sqlerr = e.ToString() + "\n" + sqlerr;
                    ws = WorkStat.UnConnect;
                    throw;
                }
            }

            return true;
        }
        #endregion

        #region 通用查询控制
        /// <summary>
        /// 执行SQL语句并返回结果
        /// </summary>
        /// <param name="sqlstr">执行的SQL语句，返回DataTable表单结果集</param>
        /// <returns>结果集DataTable，没有附加任何额外的信息列</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ExecSql(string sqlstr)
        {
            sqlerr = sqlstr;
            return Esql(sqlstr, false, false);

        }

        /// <summary>
        /// 执行SQL语句并返回结果
        /// </summary>
        /// <param name="sqlstr">SQL语句</param>
        /// <param name="SelectBox">布尔型，表示要查询的结果集中是否需要增加一列作为复选框，用于从查询列来进行操作</param>
        /// <returns>返回DataTable表单结果集,没有附加任何额外的信息列</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ExecSql(string sqlstr, bool SelectBox)
        {
            // All three overloads without paging share the private Esql(string, bool, bool) path.
            // Here AddXh is false, so no "_id" column is added.
            return Esql(sqlstr, SelectBox, false);
        }
        /// <summary>
        /// 执行SQL语句并返回结果
        /// </summary>
        /// <param name="sqlstr">SQL语句</param>
        /// <param name="SelectBox">布尔型，表示要查询的结果集中是否需要增加一列作为复选框，用于从查询列来进行操作</param>
        /// <param name="AddXh">布尔型，表示增加一列自动编号，作为数据递增显示顺序，可用于打印操作</param>
        /// <returns>返回DataTable表单结果集</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ExecSql(string sqlstr, bool SelectBox, bool AddXh)
        {
            return Esql(sqlstr, SelectBox, AddXh);
        }


        /// <summary>
        /// 该方法对指定的table表进行有条件的查询操作并返回相应结果
        /// </summary>
        /// <param name="sqlstr">SQL语句</param>
        /// <param name="CurrentPage">当前显示页码页码</param>
        /// <param name="PageSize">每页大小</param>
        /// <param name="TotalPageNum">返回的总页码</param>
        /// <param name="TotalRowNum">返回总记录数</param>
        /// <returns>返回DataTable表单结果集，返回的结果集没有附加任何额外的信息列</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ExecSql(
            string sqlstr,
            int CurrentPage,
            int PageSize,
            ref int TotalPageNum,
            ref int TotalRowNum)
        {
            // Forwards to the paged Esql with SelectBox false. The two ref totals are filled in by
            // that call.
            return Esql
            (
                sqlstr,         //查询语句
                false,          //不需要增加复选列
                CurrentPage,    //当前页码
                PageSize,       //每页大小
                ref TotalPageNum,  //返回总页数
                ref TotalRowNum    //返回总行数
            );

        }
        /// <summary>
        /// 该方法对指定的table表进行有条件的查询操作并返回相应结果
        /// </summary>
        /// <param name="sqlstr">SQL语句</param>
        /// <param name="SelectBox">布尔型，表示要查询的结果集中是否需要增加一列作为复选框，用于从查询列来进行操作</param>
        /// <param name="CurrentPage">当前显示页码页码</param>
        /// <param name="PageSize">每页大小</param>
        /// <param name="TotalPageNum">返回的总页码</param>
        /// <param name="TotalRowNum">返回总记录数</param>
        /// <returns>返回DataTable表单结果集，返回的结果集没有附加任何额外的信息列</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ExecSql(
            string sqlstr,
            bool SelectBox,
            int CurrentPage,
            int PageSize,
            ref int TotalPageNum,
            ref int TotalRowNum)
        {
            return Esql
            (
                sqlstr,         //查询语句
                SelectBox,      //是否需要增加复选列
                CurrentPage,    //当前页码
                PageSize,       //每页大小
                ref TotalPageNum,  //返回总页数
                ref TotalRowNum    //返回总行数
            );

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable PrevRecord(string sqlstr, Dictionary<string, string> dc)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable NextRecord(string sqlstr, Dictionary<string, string> dc)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable FirstRecord(string sqlstr)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LastRecord(string sqlstr)
        {
            return null;
        }
        /// <summary>
        /// 构建Table列并获取元数据
        /// </summary>
        /// <param name="datatable">数据类型化表</param>
        /// <param name="reader">数据阅读器</param>
        /// <param name="SelectBox">布尔型，表示是否需要增加复选列</param>
        /// <param name="AddXh">布尔型，表示是否需要增加序号列，通常用在打印显示输出中</param>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetDataSchema(DataTable datatable, OleDbDataReader reader, bool SelectBox, bool AddXh)
        {
            // Sets the column layout that WirteData relies on. With AddXh, "_id" comes first, the
            // reader's columns follow in order, and "_xuznj" comes last when SelectBox is set. For
            // example, three reader columns with both flags give _id, c0, c1, c2, _xuznj, and
            // reader column i goes to table index i+1.
            DataColumn auto = null;
            if (AddXh)
            {
                //向datatable中建立自动增加字段列
                auto = new DataColumn();
                auto.DataType = System.Type.GetType("System.Int32");
                // No code writes "_id", so each added row takes the next value: 1, 2, 3 in
                // insertion order.
                auto.AutoIncrement = true;
                auto.AutoIncrementSeed = 1;
                auto.AutoIncrementStep = 1;
                auto.ColumnName = "_id";
                auto.AllowDBNull = false;
                auto.ReadOnly = true;
                auto.Unique = true;
                datatable.Columns.Add(auto);
            }

            #region 构建表列并获取元数据
            DataColumn column;
            DataRow datarow;
            //generate the DataColumn with userdefined or default Icolumn
            for (int i = 0; i < reader.FieldCount; i++)
            {
                column = new DataColumn();
                column.ColumnName = reader.GetName(i);
                // Column types come from the provider's field types. AllowDBNull is true so that
                // DBNull values from GetValue can be stored.
                column.DataType = reader.GetFieldType(i);
                column.AllowDBNull = true;
                column.ReadOnly = false;
                column.Unique = false;
                datatable.Columns.Add(column);//add the column to table
            }
            #endregion

            #region 复选框加入，根据查询列加入
            if (SelectBox)
            {
                //加入复选列
                DataColumn new_column = new DataColumn();
                new_column.DataType = System.Type.GetType("System.Boolean");
                new_column.ColumnName = "_xuznj";
                new_column.AllowDBNull = true;
                new_column.Unique = false;
                new_column.ReadOnly = false;
                datatable.Columns.Add(new_column);
            }
            #endregion

            #region 加入元数据
            //获取数据元数据
            if (reader.FieldCount < 1) return;
            // This consumes the first row of the result. The read loop in Esql therefore starts at
            // the second row, and together the two paths add each row exactly once with the same
            // index offset.
            if (reader.Read())
            {
                datarow = datatable.NewRow();
                for (int i = 0; i < reader.FieldCount; i++)
                    datarow[i + Convert.ToInt32(AddXh)] = reader.GetValue(i);
                datatable.Rows.Add(datarow);
            }
            #endregion
        }

        /// <summary>
        /// 向表格写数据
        /// </summary>
        /// <param name="dr">数据行</param>
        /// <param name="reader">数据阅读器</param>
        /// <param name="fieldcount">列数</param>
        /// <param name="SelectBox">布尔型，表示是否需要增加复选列</param>
        /// <param name="AddXh">布尔型，表示是否需要增加序号列，通常用在打印显示输出中</param>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WirteData(DataRow dr, OleDbDataReader reader, int fieldcount, bool SelectBox, bool AddXh)
        {
            // Convert.ToInt32(true) is 1, which shifts every value past the "_id" column. The
            // select column is last, so it needs no shift and stays DBNull.
            int iAddNum = Convert.ToInt32(AddXh);		//是否需要增加序号列

            //arrange column value into row sequencely
            for (int i = 0; i < fieldcount; i++)
            {
                dr[i + iAddNum] = reader.GetValue(i);
            }

        }

        /// <summary>
        /// 具体实现执行SQL语句操作
        /// </summary>
        /// <param name="sqlstr">SQL语句</param>
        /// <param name="SelectBox">是否需要增加复选框</param>
        /// <param name="AddXh">是否需要增加自动编号</param>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable Esql(string sqlstr, bool SelectBox, bool AddXh)
        {
            // The state updates come before the try, so a failing call still counts in usetime and
            // lasttime.
            DataTable dt = new DataTable();

            ws = WorkStat.Working;
            lasttime = System.DateTime.Now;
            // Set before execution so that the catch logs the statement that failed.
            sqlerr = sqlstr;

            usetime++;

            #region 操作处理错误
            OleDbCommand cmd = null;
            OleDbDataReader drs = null;
            try
            {
                cmd = sqlconn.CreateCommand();
                cmd.CommandText = sqlstr;
                // Prepare is called before ExecuteReader on the same command.
                cmd.Prepare();
                drs = cmd.ExecuteReader();

                //创建Table的列名并获取元数据
                GetDataSchema(dt, drs, SelectBox, AddXh);

                DataRow dr;
                int fieldcount;		//查询的字段的总数

                // Read once and reused for every row, since every row of the reader has the same
                // field count.
                fieldcount = drs.FieldCount;
                while (drs.Read())
                {
                    dr = dt.NewRow();
                    WirteData(dr, drs, fieldcount, SelectBox, AddXh);
                    dt.Rows.Add(dr);
                }
                drs.Close();
                cmd.Dispose();
                ws = WorkStat.Free;
            }
            catch (Exception e)
            {
                //出错信息写入错误日志
                LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                sqlerr = e.ToString() + "\n" + sqlstr;		//记录错误的SQL语句
                // The reader and command are released here because the success path's Close and
                // Dispose were skipped. The caller receives a new plain Exception whose message
                // carries the original text, not the original exception type.
                if (drs != null) drs.Close();
                if (cmd != null) cmd.Dispose();
                ws = WorkStat.Free;
                throw new Exception("SQL操作失败:" + e.ToString());
            }
            #endregion

            return dt;
        }


        #endregion 基本数据库操作结束

        #region 分页查询
        /// <summary>
        /// 分页查询指定的SQL语句并返回相应结果集
        /// </summary>
        /// <param name="sqlstr">SQL语句</param>
        /// <param name="SelectBox">布尔型，表示要查询的结果集中是否需要增加一列作为复选框，用于从查询列来进行操作</param>
        /// <param name="CurrentPage">当前显示页码页码</param>
        /// <param name="PageSize">每页大小</param>
        /// <param name="TotalPageNum">返回的总页码</param>
        /// <param name="TotalRowNum">返回总记录数</param>
        /// <returns>返回指定模块指定页显示的DataTable表单结果集</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable Esql(string sqlstr, bool SelectBox, int CurrentPage,
            int PageSize, ref int TotalPageNum, ref int TotalRowNum)
        {
            // Runs the full query twice. The first Fill loads every row only to count them. Then
            // Clone copies the schema without rows, and the second Fill loads just the requested
            // page into that empty table.
            DataTable dt = new DataTable();
            int PagedStart;	//计算当前数据查询的起始位置
            // A page number of 1 or below gives start 0. For example, CurrentPage 3 with PageSize
            // 20 starts at row 40.
            PagedStart = Math.Max(0, PageSize * (CurrentPage - 1));
            ws = WorkStat.Working;
            lasttime = System.DateTime.Now;
            usetime++;
            #region 异常处理
            try
            {
                try
                {
                    OleDbCommand cmd = sqlconn.CreateCommand();
                    cmd.CommandText = sqlstr;
                    OleDbDataAdapter da = new OleDbDataAdapter(cmd);

                    //执行查询的总结果行数
                    TotalRowNum = da.Fill(dt);
                    //计算本次的查询总的页面数目
                    TotalPageNum = TotalRowNum / PageSize;
                    // Rounds the page count up. 45 rows at 20 per page give 45/20 = 2, remainder
                    // 5, so 3 pages; 40 rows give exactly 2. A PageSize of 0 throws
                    // DivideByZeroException on the line above, which is logged and rethrown.
                    if (TotalRowNum % PageSize > 0) TotalPageNum = TotalPageNum + 1;
                    //查询的只是一部分记录
                    dt = dt.Clone();		//克隆表结构
                    // Skips PagedStart rows and adds at most PageSize rows. A page past the end
                    // yields an empty table that still has its columns.
                    da.Fill(PagedStart, PageSize, dt);
                    da.Dispose();
                    cmd.Dispose();
                }
                catch (Exception e)
                {
                    //出错信息写入错误日志
                    LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                    sqlerr = e.ToString() + "\n" + sqlstr;		//记录错误的SQL语句
                    ws = WorkStat.Free;
                    throw;
                }
            }
            finally
            {
                // Resets ws to Free on both the success path and the rethrow path.
                ws = WorkStat.Free;
            }
            #endregion

            return dt;
        }
        #endregion 分页查询结束

        #region 非查询SQL命令执行
        /// <summary>
        /// 执行简单SQL语句并返回查询到的列的第一个结果
        /// </summary>
        /// <param name="sqlstr">执行的SQL语句字符串</param>
        /// <returns>查询到的第一个值，没有结果时返回空字符串</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string OneExecSql(string sqlstr)
        {
            // Unlike the ref overload, this one rethrows on failure. The finally block closes the
            // reader and disposes the command either way.
            OleDbDataReader oReader = null;
            OleDbCommand cmd = null;
            ws = WorkStat.Working;
            try
            {
                cmd = sqlconn.CreateCommand();
                cmd.CommandText = sqlstr;
                oReader = cmd.ExecuteReader();
                // Only the first column of the first row is read. GetString throws if that value
                // is not a string, including DBNull, and that exception is logged and rethrown. A
                // result with no rows returns "".
                if (oReader.Read() == true)
                    return oReader.GetString(0);
                else
                    return "";
            }
            catch (Exception e)
            {
                //出错信息写入错误日志
                LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                sqlerr = e.ToString() + "\n" + sqlstr;		//记录错误的SQL语句
                ws = WorkStat.Free;
                throw;
            }
            finally
            {
                if (oReader != null) oReader.Close();
                if (cmd != null) cmd.Dispose();
                ws = WorkStat.Free;
            }
        }

        /// <summary>
        /// 执行SQL语句成功与否，取得查询的第一个数据值
        /// </summary>
        /// <param name="sqlstr">执行的SQL语句字符串</param>
        /// <param name="OneValue">返回的string型查询的第一个值引用参数</param>
        /// <returns>返回执行是否成功</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OneExecSql(string sqlstr, ref string OneValue)
        {
            // Reports failure as false instead of throwing. OneValue keeps its incoming value when
            // the call fails.
            OleDbDataReader oReader = null;
            ws = WorkStat.Working;
            try
            {
                OleDbCommand cmd = sqlconn.CreateCommand();
                cmd.CommandText = sqlstr;
                oReader = cmd.ExecuteReader();
                if (oReader.Read() == true)
                    OneValue = oReader.GetString(0);
                else
                    OneValue = "";
                // Returns true whether or not a row came back. The no-rows case is only visible as
                // OneValue being "".
                return true;
            }
            catch (Exception e)
            {
                //出错信息写入错误日志
                LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                sqlerr = e.ToString() + "\n" + sqlstr;		//记录错误的SQL语句
                return false;
            }
            finally
            {
                if (oReader != null) oReader.Close();
                ws = WorkStat.Free;
            }
        }
        /// <summary>
        /// 执行SQL，返回执行是否成功标记
        /// </summary>
        /// <param name="sqlstr">执行的SQL语句</param>
        /// <returns>执行是否成功</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool NoExecSql(string sqlstr)
        {
            // Returns true or throws; it never returns false. The command runs without a
            // transaction.
            ws = WorkStat.Working;
            usetime++;

            //执行数据操作
            try
            {
                OleDbCommand cmd = sqlconn.CreateCommand();
                cmd.CommandText = sqlstr;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception e)
            {
                //出错信息写入错误日志
                LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                sqlerr = e.ToString() + "\n" + sqlstr;		//记录错误的SQL语句
                throw;
            }
            finally
            {
                ws = WorkStat.Free;
            }

            return true;
        }

        /// <summary>
        /// 执行SQL列表，是NoExecSql(string sqlstr)的加强版本
        /// </summary>
        /// <param name="sql">SQL语句列表</param>
        /// <returns>返回执行是否成功标记</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool NoExecSqlList(List<string> sql)
        {
            //record the error sqlstatement ,return this parameter
            string sqlstr = "";

            // All statements share one transaction and one reused command whose CommandText is
            // swapped. Empty strings are skipped. The first failure rolls everything back and
            // rethrows, so either all statements commit or none do.
            ws = WorkStat.Working;

            using (OleDbTransaction sqlTxn = sqlconn.BeginTransaction()) //SQL事物处理
            {
                try
                {
                    OleDbCommand cmd = sqlconn.CreateCommand();
                    cmd.Transaction = sqlTxn;

                    //execute SQL in batch
                    for (int i = 0; i < sql.Count; i++)
                    {
                        if (sql[i] != "")
                        {
                            cmd.CommandText = sql[i];
                            cmd.ExecuteNonQuery();
                        }
                    }
                    //当操作可执行处理完毕后提交事务
                    sqlTxn.Commit();
                    ws = WorkStat.Free;
                }
                catch (Exception e)
                {
                    // Rollback runs before logging, so the statements already executed are undone
                    // before the exception propagates.
                    sqlTxn.Rollback();
                    LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                    sqlerr = e.ToString() + "\n" + sqlstr;		//记录错误的SQL语句
                    throw;
                }
            }
            return true;
        }
        #endregion SQL命令执行结束

        #region SQL语句列表操作控制
        /// <summary>
        /// 正确执行多条SQL语句，并将最后一次查询的结果作为被撞击的DataSet结果集返回
        /// 如果返回的多个结果返回中以此包含了复数的Table，那么要返回的DataSet将出错，发生
        /// System.Data.ConstraintException:添加或都更改了某个已定义某个约束条件（Constraint）的数据行
        /// </summary>
        /// <param name="sql">SQL语句列表</param>
        /// <returns>返回查询的Table集合</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet ExecSqlList(List<string> sql)
        {
            // Each non-empty statement is appended to sqlerr before it runs, after whatever sqlerr
            // already held. On failure, sqlerr and the log show every statement reached.
            DataSet ds = new DataSet();

            ws = WorkStat.Working;

            using (OleDbTransaction sqlTxn = sqlconn.BeginTransaction()) //SQL事物处理
            {
                try
                {
                    OleDbCommand cmd = sqlconn.CreateCommand();
                    cmd.Transaction = sqlTxn;

                    OleDbDataAdapter da;
                    int i = 0;
                    ds.Tables.Clear();
                    //多重循环发送查询语句
                    for (i = 0; i < sql.Count; i++)
                    {
                        if (sql[i] != "")
                        {
                            //每执行一次，记录查询的语句字符串，出错以后作为出错返回
                            sqlerr += (sql[i]) + "\n";

                            // The check is a substring match on the lowercased text anywhere in
                            // the statement. So "INSERT INTO t SELECT ..." or "UPDATE t SET
                            // selected = 1" also go to the adapter path, not ExecuteNonQuery.
                            if (sql[i].ToLower().IndexOf("select") > -1)
                            {
                                da = new OleDbDataAdapter(sql[i], sqlconn);
                                // The adapter builds its own command, so it must be given the
                                // pending transaction. OleDb refuses to run a command on a
                                // connection with a local transaction unless the command carries
                                // it.
                                da.SelectCommand.Transaction = sqlTxn;
                                da.Fill(ds);
                            }
                            else
                            {
                                cmd.CommandText = sql[i];
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    //当操作可执行处理完毕后提交事务
                    sqlTxn.Commit();
                    ws = WorkStat.Free;
                }
                catch (Exception e)
                {
                    // sqlerr becomes the exception text followed by the statements appended so
                    // far.
                    sqlTxn.Rollback();
                    LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                    sqlerr = e.ToString() + "\n" + sqlerr;		//记录错误的SQL语句
                    throw;
                }
            }
            return ds;
        }

        /// <summary>
        /// 正确执行多条SQL语句，并将最后一次查询的结果作为被撞击的DataSet结果集返回
        /// 如果返回的多个结果返回中以此包含了复数的Table，那么要返回的DataSet将出错，发生
        /// System.Data.ConstraintException:添加或都更改了某个已定义某个约束条件（Constraint）的数据行
        /// </summary>
        /// <param name="sql">SQL语句列表</param>
        /// <param name="SelectBox">是否需要复选列</param>
        /// <returns>返回查询的Table集合</returns>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet ExecSqlList(List<string> sql, bool SelectBox)
        {
            // Same flow as the overload above, plus an optional check column on the last table
            // before commit.
            DataSet ds = new DataSet();

            ws = WorkStat.Working;

            using (OleDbTransaction sqlTxn = sqlconn.BeginTransaction()) //SQL事物处理
            {
                try
                {
                    OleDbCommand cmd = sqlconn.CreateCommand();
                    cmd.Transaction = sqlTxn;

                    OleDbDataAdapter da;
                    int i = 0;
                    ds.Tables.Clear();
                    //多重循环发送查询语句
                    for (i = 0; i < sql.Count; i++)
                    {
                        if (sql[i] != "")
                        {
                            //每执行一次，记录查询的语句字符串，出错以后作为出错返回
                            sqlerr += (sql[i]) + "\n";
                            if (sql[i].ToLower().IndexOf("select") > -1)	//该SQL语句是查询
                            {
                                da = new OleDbDataAdapter(sql[i], sqlconn);
                                da.SelectCommand.Transaction = sqlTxn;
                                da.Fill(ds);
                            }
                            else			//该SQL语句是非查询性质的
                            {
                                cmd.CommandText = sql[i];
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    // Adds a Boolean "_sel" column to the last table in the DataSet. If no
                    // statement produced a table, Count - 1 is -1 and the indexer throws, so the
                    // whole batch is rolled back even though every statement ran.
                    if (SelectBox)
                    {
                        //对该语句执行的时候，将表格变为带有复选框的查询
                        DataTable CheckTableDemo = ds.Tables[ds.Tables.Count - 1];
                        DataColumn CheckColumnDemo = new DataColumn();
                        CheckColumnDemo.Caption = "_sel";
                        CheckColumnDemo.ColumnName = "_sel";
                        CheckColumnDemo.DataType = System.Type.GetType("System.Boolean");
                        CheckTableDemo.Columns.Add(CheckColumnDemo);
                    }

                    //当操作可执行处理完毕后提交事务
                    sqlTxn.Commit();
                    ws = WorkStat.Free;
                }
                catch (Exception e)
                {
                    sqlTxn.Rollback();
                    LogHelper.Error(e.ToString() + "\nSQL:" + sqlerr);
                    sqlerr = e.ToString() + "\n" + sqlerr;		//记录错误的SQL语句
                    throw;
                }
            }
            return ds;
        }
        #endregion SQL语句列表操作控制结束

        #region 关闭与重新创建数据库操作
        /// <summary>
        /// 关闭当前数据库连接对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            // Only an open connection is closed, but ws becomes DisConnect in every case. sqlconn
            // must not be null.
            if (sqlconn.State == ConnectionState.Open)
            {
                sqlconn.Close();
            }
            ws = WorkStat.DisConnect;
        }

        /// <summary>
        /// 设置数据库对象工作状态为Free
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDBFree()
        {
            // Changes only the state flag; the connection is not touched.
            ws = WorkStat.Free;
        }

        /// <summary>
        /// 设置数据库对象工作状态为Working
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDBWorking()
        {
            // Changes only the state flag; nothing is executed.
            ws = WorkStat.Working;
        }
        #endregion
    }
}
