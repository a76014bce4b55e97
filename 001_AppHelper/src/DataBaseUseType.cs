/*
 * Two enums shared by the database layer: which provider a connection uses, and the state an
 * IDataBase reports in WorkState.
 */
namespace AppHelper
{
    /// <summary>
    /// 数据库连接类型
    /// </summary>
    public enum DataBaseUseType
    {
        SqlServer,
        SqlServer_Jet,
        OleServer,
        Odbc,
        Oracle
    }

    /// <summary>
    /// 数据库操作的工作状态
    /// </summary>
    public enum WorkStat
    {
        Free,
        Working,
        UnConnect,
        DisConnect
    }
}
