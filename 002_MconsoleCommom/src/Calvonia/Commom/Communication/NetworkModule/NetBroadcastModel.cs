/*
 * Ties one UDP client to a device's address settings and broadcast bytes, and hands each received
 * datagram, its sender and this model to Recevi_Eveent.
 */
using DevOperate;
using Calvonia.Commom.Communication.ToolsConn;
using System;
using System.Net;
using System.Net.Sockets;

namespace Calvonia.Commom.Communication.NetworkModule
{
    public class NetBroadcastModel
    {
        public UDPHelper UDP { get; set; }

        public NetDevCofing NetcfgInfo { get; set; }

        public byte[] BroadcastData { get; set; }

        public bool IsOpen { get; set; }

        public event Action<byte[], IPEndPoint, NetBroadcastModel> Recevi_Eveent;

        /// <summary>
        /// Each call awaits one datagram and runs the handler before receiving again, so datagrams
        /// are handled one at a time; clearing IsOpen stops after the current one.
        /// </summary>
        public async void ThreadRecevi()
        {
            try
            {
                UdpReceiveResult udpReceiveResult = await this.UDP.UdpClient.ReceiveAsync();
                this.Recevi_Eveent(udpReceiveResult.Buffer, udpReceiveResult.RemoteEndPoint, this);
                if (!this.IsOpen)
                    return;
                this.ThreadRecevi();
            }
            catch (ObjectDisposedException ex)
            {
            }
        }
    }
}
