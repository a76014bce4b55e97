/*
 * Process-wide static connection settings: every reader sees the last value any code assigned, and
 * all start empty except IP1, which starts at loopback.
 */
namespace AppHelper
{
    /// <summary>
    /// 数据库连接参数
    /// </summary>
    public static class ConnectString
    {
        public static string IP1 { get; set; } = "127.0.0.1";
        public static string DSN1 { get; set; } = "";
        public static string UID1 { get; set; } = "";
        public static string PWD1 { get; set; } = "";
        public static string SqlitePath { get; set; } = "";
    }
}
