/*
 * Handles UDP traffic through two separate clients. ConnectSendBroadcast makes a client whose
 * default destination is multicastIP on the remote port, and ConnectReceiveBroadcast makes another
 * bound to the local port on every interface. ReceiveMessage issues one BeginReceive, and
 * ReceiveCallback passes the datagram it yields to DataFramePacketHelper.ReceiveReportHandler.
 * Each close method handles only its own client, and SendMessage does nothing until the send
 * client exists.
 */
using DevOperate;
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Mconsole.Commom.Communication
{
    public class UDPBroadcast
    {
        public bool isBroadcastAll = true;
        private string multicastIP = "";
        /// <summary>
        /// Both port defaults are replaced by the constructor.
        /// </summary>
        private int remotePortNo = 13540;
        private int localPortNo = 13538;

        private UdpClient sendUdpClient;
        private UdpClient receiveUdpClient;

        private IPEndPoint broadcastIpEndPoint;
        private IPEndPoint remoteIpEndPoint;

        private UdpState receiveState;
        private AsyncCallback receiveCallBack;

        public bool messageReceived;      //表示是否收到请求数据

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UDPBroadcast(string ip, int rPortNo, int lPort)
        {
            // The address text is parsed only in the connect methods, so an invalid one throws
            // FormatException there, not here.
            this.multicastIP = ip;
            this.remotePortNo = rPortNo;
            this.localPortNo = lPort;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConnectSendBroadcast()
        {
            messageReceived = false;
            //创建发送端
            sendUdpClient = new UdpClient();
            //创建IPEndPoint
            broadcastIpEndPoint = new IPEndPoint(
                IPAddress.Loopback, this.localPortNo);
            // UdpClient.Connect on UDP sends nothing; it fixes the default destination so
            // SendMessage can call Send without an endpoint, and the socket then accepts datagrams
            // only from that endpoint.
            remoteIpEndPoint = new IPEndPoint(IPAddress.Parse(this.multicastIP),
                this.remotePortNo);
            //绑定本机发送端口
            sendUdpClient.Connect(this.remoteIpEndPoint);


        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConnectReceiveBroadcast()
        {
            messageReceived = false;
            //创建接受端
            receiveUdpClient = new UdpClient();
            //创建IPEndPoint
            broadcastIpEndPoint = new IPEndPoint(IPAddress.Any, this.localPortNo);
            // The Bind below uses IPAddress.Any, so datagrams to localPortNo on any interface are
            // received; it throws SocketException if another socket already holds the port.
            remoteIpEndPoint = new IPEndPoint(IPAddress.Parse(this.multicastIP),
                this.remotePortNo);
            //绑定端口
            receiveUdpClient.Client.Bind(this.broadcastIpEndPoint);
            receiveUdpClient.DontFragment = true;
            receiveUdpClient.EnableBroadcast = true;
            receiveState = new UdpState(receiveUdpClient, remoteIpEndPoint);

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseReceiveBroadcast()
        {
            // Close and then Dispose; any exception, including a null client when
            // ConnectReceiveBroadcast never ran, is logged instead of thrown.
            try
            {
                receiveUdpClient.AllowNatTraversal(false);
                receiveUdpClient.Close();
                receiveUdpClient.Dispose();
                LogHelper.Write("关闭UDP网络通信", LogType.DEBUG);
            }
            catch (Exception ex)
            {
                LogHelper.Write("关闭UDP网络通信出错:" + ex.ToString(), LogType.ERROR);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseSendBroadcast()
        {
            try
            {
                sendUdpClient.AllowNatTraversal(false);
                sendUdpClient.Close();
                sendUdpClient.Dispose();
                LogHelper.Write("关闭UDP网络通信", LogType.DEBUG);
            }
            catch (Exception ex)
            {
                LogHelper.Write("关闭UDP网络通信出错:" + ex.ToString(), LogType.ERROR);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendMessage(byte[] frame)
        {
            // Null until ConnectSendBroadcast has run, in which case the frame is dropped without
            // a log entry.
            if (sendUdpClient == null) return;
            try
            {

                sendUdpClient.Send(frame, frame.Length);
            }
            catch (Exception ex)
            {
                LogHelper.Write("向" + this.remoteIpEndPoint.Address.ToString() + "发送数据时出错：" + ex.ToString(), LogType.ERROR);
            }
        }
        /// <summary>
        /// Arms a single asynchronous receive; the UdpState carries the client and the expected
        /// remote endpoint into ReceiveCallback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReceiveMessage()
        {
            //开始接受数据
            receiveState = new UdpState(receiveUdpClient, remoteIpEndPoint);
            receiveCallBack = new AsyncCallback(ReceiveCallback);
            receiveUdpClient.BeginReceive(receiveCallBack, receiveState);
        }
        /// <summary>
        /// Handles one datagram and arms no further receive, so each ReceiveMessage call yields at
        /// most one frame. With only an empty finally, an exception from EndReceive or the handler
        /// leaves this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                UdpState receiveBack = (UdpState)(ar.AsyncState);
                UdpClient recvClient = receiveBack.Client;
                IPEndPoint recvIP = receiveBack.RemoteIPEndPoint;
                // Once the client is closed its Client is null, and returning here keeps
                // EndReceive from being called on it.
                if (receiveUdpClient.Client == null) return;
                byte[] recvData = recvClient.EndReceive(ar, ref recvIP);
                //将接受到的数据保存到栈中,再进行操作。
                if (recvData != null)
                {
                    // Zero-length datagrams reach the handler too, since only null is filtered
                    // out.
                    DataFramePacketHelper.ReceiveReportHandler(recvData);

                }

            }
            finally
            {

            }
        }
    }
}
