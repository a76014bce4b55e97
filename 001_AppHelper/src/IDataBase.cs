/*
 * Exposes a database object's provider, state, last error and usage counters; of these members
 * only the connection string can be set.
 */
using System;

namespace AppHelper
{
    /// <summary>
    /// 数据库操作对象的公共接口，供负载均衡按使用次数和最后使用时间选库
    /// </summary>
    public interface IDataBase
    {
        string CurrentConnectString { get; set; }
        DataBaseUseType DataBaseType { get; }
        WorkStat WorkState { get; }
        string ErrorMessage { get; }
        int UseTimes { get; }
        DateTime LastUseTime { get; }
    }
}
