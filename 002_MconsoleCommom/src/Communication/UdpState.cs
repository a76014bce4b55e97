/*
 * Bundles a UdpClient and an IPEndPoint into one value.
 */
using System.Net;
using System.Net.Sockets;

namespace Mconsole.Commom.Communication
{
    public struct UdpState
    {
        public UdpClient client;
        public IPEndPoint endPoint;
    }
}
