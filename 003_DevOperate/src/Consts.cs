/*
 * Holds the 1 to 255 limits for the WL and WD mic counts, and a helper that picks the local IPv4
 * address to broadcast to.
 */
namespace DevOperate
{
    /// <summary>
    /// 会议发言数量的界限：设备以 1 字节传送，故为 1～255
    /// </summary>
    public static class Consts
    {
        public const int WL_MIC_MIN = 1;
        public const int WL_MIC_MAX = byte.MaxValue;
        public const int WD_MIC_MIN = 1;
        public const int WD_MIC_MAX = byte.MaxValue;
    }

    /// <summary>
    /// 设备网络操作
    /// </summary>
    public static class DevOperation
    {
        /// <summary>
        /// 本机(在用网卡)的 IPv4 地址，作为网络模块广播的目的地址；无网卡时为回环地址
        /// </summary>
        public static string NextIPAddress()
        {
            AppHelper.NetworkInfo info = null;
            // info starts null and is filled through ref; if it stays null or has no IP, the
            // loopback address is used.
            AppHelper.NetworkHelper.GetHostIP(ref info);
            return info?.IP ?? System.Net.IPAddress.Loopback.ToString();
        }
    }
}
