/*
 * Plain address record for one network device: endpoint, local and remote IP and port, and local
 * MAC, unchecked.
 */
using System.Net;

namespace Calvonia.Commom.Communication.NetworkModule
{
    public class NetDevCofing
    {
        public IPEndPoint EndPointIP { get; set; }

        public string LoactionIP { get; set; }

        public int LoactionPort { get; set; }

        public string RemoteIP { get; set; }

        public int RemotePort { get; set; }

        public string LoactionMAC { get; set; }
    }
}
