/*
 * Pairs a UdpClient with an IPEndPoint so both can be passed as one value.
 */
using System.Net;
using System.Net.Sockets;

namespace Mconsole.Commom.Communication;

public struct UdpState
{
	public UdpClient client;

	public IPEndPoint endPoint;
}
