/*
 * Implements a TCP client on SuperSocket.ClientEngine's AsyncTcpSession that turns each send into
 * a request that waits for a reply. One ManualResetEvent is set on connect and on every received
 * chunk. Connect waits on it for up to 3 s after connecting, while Send resets it, writes, and
 * waits up to 3 s again. Each received chunk is copied out of the session buffer and raised
 * through TCPDataRecieved_Event.
 */
using AppHelper;
using PeltaNix.Helper;
using SuperSocket.ClientEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PeltaNix
{
    /// <summary>
    /// TCP 客户端连接，客户端数据处理
    /// </summary>
    public class TcpHelper : AsyncTcpSession
    {
        #region 变量
        private string _ip;
        int PortNo;

        public String IP
        {
            get
            {
                return _ip;
            }

            set
            {
                _ip = value;
            }
        }

        public event Action<byte[]> TCPDataRecieved_Event;


        ManualResetEvent manualEvent = new ManualResetEvent(false);
        #endregion

        #region 方法

        public TcpHelper(string ip, int portNo)
        {
            IP = ip;
            PortNo = portNo;
        }

        /// <summary>
        /// IP is parsed on each call, so an invalid address throws FormatException here. The wait
        /// ends when OnConnected sets the event, or after 3 s if it never does.
        /// </summary>
        public void Connect()
        {
            Connect(new IPEndPoint(IPAddress.Parse(IP), PortNo));
            manualEvent.WaitOne(3000);
        }

        /// <summary>
        /// Connects without waiting for OnConnected.
        /// </summary>
        public void ConnectListen()
        {
            Connect(new IPEndPoint(IPAddress.Parse(IP), PortNo));
        }
        public bool Send(byte[] data)
        {
            // Reset before sending, so a fast reply still counts.
            manualEvent.Reset();
            base.Send(data, 0, data.Length);
            // Every outgoing frame is also written to the console as text.
            string dataStr = CCommon.ByteToString(data, data.Length);
            Console.WriteLine(dataStr);
            // Any received chunk within 3 s counts as success, even a partial reply, and it is not
            // matched to this request.
            bool notTO = manualEvent.WaitOne(3000);
            if (false == notTO)
            {
                return false;
            }
            return true;
        }
        #endregion


        /// <summary>
        /// SuperSocket.ClientEngine 0.9.0 loses its connect callback when the socket connects at
        /// once (as on loopback), leaving the session unconnected. The socket is connected here,
        /// within the 3 s the callers wait, and handed to the session as the callback would.
        /// </summary>
        public override void Connect(EndPoint remoteEndPoint)
        {
            Socket socket = new Socket(remoteEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if (!socket.ConnectAsync(remoteEndPoint).Wait(3000))
                {
                    throw new SocketException((int)SocketError.TimedOut);
                }
            }
            catch (Exception ex)
            {
                socket.Dispose();
                // Wait wraps failures in AggregateException, so the inner exception is unwrapped
                // before going down the session's error path.
                ProcessConnect(null, null, null, ex is AggregateException agg ? agg.InnerException : ex);
                return;
            }
            ProcessConnect(socket, null, null, null);
        }

        protected override void OnConnected()
        {
            base.OnConnected();
            manualEvent.Set();
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        /// <summary>
        /// Every error the session reports closes the connection.
        /// </summary>
        protected override void OnError(Exception e)
        {
            base.OnError(e);
            this.Close();
        }


        /// <summary>
        /// 数据接收
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        protected override void OnDataReceived(byte[] data, int offset, int length)
        {
            // The event is set before the copy is made, so a waiting Send can return before
            // subscribers have the data.
            base.OnDataReceived(data, offset, length);
            manualEvent.Set();
            // Only the offset/length slice belongs to this chunk, so it is copied into an array of
            // its own.
            byte[] bufferArray = new byte[length];
            Array.Copy(data, offset, bufferArray, 0, length);

            if (TCPDataRecieved_Event != null)
            {
                TCPDataRecieved_Event(bufferArray);
            }
        }

    }
}
