/*
 * Plain holder for the local host's name, its chosen address as object and as text, its MAC text
 * and its IPv4 list; nothing keeps IPAddress and IP in step.
 */
using System.Collections.Generic;
using System.Net;

namespace AppHelper
{
    /// <summary>
    /// 本机网络信息
    /// </summary>
    public class NetworkInfo
    {
        public string HostName { get; set; }
        public IPAddress IPAddress { get; set; }
        public string IP { get; set; }
        public string MAC { get; set; }
        /// <summary>
        /// 本机所有可用的IPv4地址
        /// </summary>
        public List<IPAddress> host_IP { get; set; }
    }
}
