/*
 * Keeps one process-wide, thread-safe map from guid to IP, which every caller reaches through a
 * static property.
 */
using System.Collections.Concurrent;

namespace DevOperate
{
    /// <summary>
    /// 系统信息类
    /// </summary>
    public class SysInfo
    {
        /// <summary>
        /// key是guid value是IP
        /// </summary>
        static ConcurrentDictionary<string, string> _guidAndIP = new ConcurrentDictionary<string, string>();
        public static ConcurrentDictionary<string, string> GuidAndIP
        {
            get { return SysInfo._guidAndIP; }
            // Assigning swaps the whole shared map for every caller.
            set { SysInfo._guidAndIP = value; }
        }
    }
}
