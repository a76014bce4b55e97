/*
 * Wraps one UDP conversation with a single device behind one UdpClient. Connect binds the client
 * to the local endpoint and stores that same instance as both sender and receiver, so every close
 * method acts on one socket. Send starts the receive loop: ReceiveMessage arms BeginReceive,
 * ReceiveCallback completes it and hands the bytes to DataReceived, then pauses 100 ms and arms
 * the next receive until the socket is closed. Connect must run before Send, SendMessage or any
 * close method, because the client fields are null until then.
 */
using DevOperate;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// One session per device: a single client bound to the local endpoint is used for both sending
    /// and receiving, with every received datagram passed to DataFramePacketHelper.ReceiveReportHandler.
    /// </summary>
    public class AsyncUdpSession
    {
        /// <summary>
        /// Signature of NConnected, which Closed raises with this session only after both client
        /// fields closed without an exception.
        /// </summary>
        public delegate void nConnected(AsyncUdpSession Session);

        private string _ip = "";
        private int PortNo;
        private bool _isStop = false;
        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public bool IsStop
        {
            get { return _isStop; }
            set { _isStop = value; }
        }

        public bool passReceive { get; set; } = false;

        public bool IsConnected { get; set; }

        private string _guid = string.Empty;
        public string GUID
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private int timeout = 0;

        private int _timeOutNum = 0;

        public IPEndPoint LocalEndPoint
        { get { return _localEndPoint; } set { _localEndPoint = value; } }
        public IPEndPoint RemoteIpEndPoint
        { get { return _remoteIpEndPoint; } set { _remoteIpEndPoint = value; } }

        public bool messageReceived;      //表示是否收到请求数据
        private IPEndPoint _localEndPoint;
        private IPEndPoint _remoteIpEndPoint;

        private UdpClient sendUdpClient;
        private UdpClient receiveUdpClient;
        private UdpState receiveState;
        private AsyncCallback receiveCallBack;
        private AutoResetEvent recResetEvent;

        public event nConnected NConnected;
        /// <summary>
        /// With local port 0 the operating system picks the port when Connect binds.
        /// IPAddress.Parse throws FormatException for text that is not an IP literal, so a bad
        /// address fails here rather than in Connect.
        /// </summary>
        public AsyncUdpSession(string ip, int portNo, string localIP)
        {
            this.IP = ip;
            this.PortNo = portNo;
            _localEndPoint = new IPEndPoint(IPAddress.Parse(localIP), 0);
            _remoteIpEndPoint = new IPEndPoint(IPAddress.Parse(ip), portNo);
            timeout = 3000;
        }
        /// <summary>
        /// Binds to a fixed LocalPort instead, so Connect throws SocketException if another socket
        /// already holds that port.
        /// </summary>
        public AsyncUdpSession(string ip, int portNo, string localIP, int LocalPort)
        {
            this.IP = ip;
            this.PortNo = portNo;
            _localEndPoint = new IPEndPoint(IPAddress.Parse(localIP), LocalPort);
            _remoteIpEndPoint = new IPEndPoint(IPAddress.Parse(ip), portNo);
            timeout = 3000;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect()
        {
            // The client below is bound as it is constructed, so a port conflict throws inside
            // Connect; UdpOpr.ConnectUDP calls this inside its try and reports such a failure as
            // an offline device. Reusing the instance for receiving means replies arrive on the
            // port the requests leave from.
            messageReceived = false;
            //创建发送端
            sendUdpClient = new UdpClient(this._localEndPoint);
            //创建接受端
            receiveUdpClient = sendUdpClient;
            recResetEvent = new AutoResetEvent(false);

            receiveState = new UdpState(receiveUdpClient, RemoteIpEndPoint);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseReceiveBroadcast()
        {
            // receiveUdpClient and sendUdpClient are one object, so this also closes the send
            // side; any exception, including a null client before Connect, is logged as an error
            // instead of thrown.
            try
            {
                receiveUdpClient.AllowNatTraversal(false);
                receiveUdpClient.Close();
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
                // UdpOpr.CloseUDP calls this and then CloseReceiveBroadcast on the same shared
                // client, so the second call works on an already closed object; whatever either
                // throws is logged here.
                sendUdpClient.AllowNatTraversal(false);
                sendUdpClient.Close();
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
            // Sends the whole frame as one datagram to RemoteIpEndPoint; a failure is logged with
            // its message text and not rethrown.
            try
            {
                //开始发送数据
                sendUdpClient.Send(frame, frame.Length, this.RemoteIpEndPoint);
            }
            catch (Exception ex)
            {
                LogHelper.Write("向" + this.RemoteIpEndPoint.Address.ToString() + "发送数据时出错：" + ex.Message, LogType.ERROR);
            }
        }
        /// <summary>
        /// Arms exactly one asynchronous receive. A fresh UdpState carries the client and remote
        /// endpoint as the async state so ReceiveCallback can read them back; each completed
        /// receive has to call this again or reading stops.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReceiveMessage()
        {
            //开始接受数据
            receiveState = new UdpState(receiveUdpClient, RemoteIpEndPoint);
            receiveCallBack = new AsyncCallback(ReceiveCallback);
            receiveUdpClient.BeginReceive(receiveCallBack, receiveState);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                UdpState receiveBack = (UdpState)(ar.AsyncState);
                UdpClient recvClient = receiveBack.Client;
                IPEndPoint recvIP = receiveBack.RemoteIPEndPoint;
                // After Close the client's Client socket is null; returning here skips the re-arm
                // further down, which is what ends the loop.
                if (receiveUdpClient.Client == null) return;
                // EndReceive replaces recvIP with the sender's endpoint, and that value is not
                // compared with RemoteIpEndPoint, so data from any sender is accepted.
                byte[] recvData = recvClient.EndReceive(ar, ref recvIP);
                //将接受到的数据保存到栈中,再进行操作。
                if (recvData != null && recvData.Length > 0)
                {
                    // Only frames ending in 0x90 are logged at REQUEST level; every non-empty
                    // frame still goes on to DataReceived.
                    if (recvData[recvData.Length - 1] == 0x90)
                    {
                        LogHelper.Write("Receive:    " + ArrayHelper.byteToHexStr(recvData), LogType.REQUEST);
                    }

                    DataReceived(recvData, recvData.Length);
                }
            }
            catch { }
            // Exceptions from the block above are swallowed. Each callback then waits 100 ms
            // before re-arming, so one session takes at most about ten datagrams per second and
            // later ones wait in the socket buffer.
            Thread.Sleep(100);
            try
            {
                // A BeginReceive error is logged through CatchError, and after it no further
                // receive is armed.
                if (receiveUdpClient.Client != null)
                    ReceiveMessage();
            }
            catch (Exception ex)
            {
                CatchError(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool WaitForContinue()
        {
            return true;
        }
        /// <summary>
        /// Closes the shared client, marks the session stopped and notifies subscribers. If closing
        /// throws, the method returns early: IsStop stays false and NConnected is not raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Closed()
        {
            LogHelper.Write(_remoteIpEndPoint.Address + "断开听说连接!", LogType.DEBUG);

            try
            {
                receiveUdpClient.AllowNatTraversal(false);
                sendUdpClient.AllowNatTraversal(false);
                receiveUdpClient.Close();
                sendUdpClient.Close();
            }
            catch (Exception ex)
            {
                CatchError(ex);
                return;
            }

            IsStop = true;

            // UdpOpr subscribes Session_NConnected here, which lists the session's GUID as offline
            // when it is not listed yet.
            if (NConnected != null)
            {
                NConnected(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CatchError(Exception e)
        {
            LogHelper.Write("AsyncUdpSession:" + e.Message, LogType.ERROR);
        }
        /// <summary>
        /// Single-byte datagrams are dropped. Handler exceptions are logged here so they cannot
        /// reach ReceiveCallback, and the receive loop carries on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataReceived(byte[] data, int length)
        {
            if (length == 1)
            {
                return;
            }
            try
            {
                DataFramePacketHelper.ReceiveReportHandler(data);
            }
            catch (Exception ex)
            {
                LogHelper.Write("获取Socket传入值发生错误：" + ex.ToString(), LogType.ERROR);
            }
        }

        /// <summary>
        /// Only starts the receive loop; it must follow Connect, since receiveUdpClient is null
        /// before that and BeginReceive would throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Send()
        {
            this.ReceiveMessage();
        }
    }
}
