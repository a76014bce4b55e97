/*
 * Connects to a device over TCP through SuperSocket's AsyncTcpSession and passes received bytes
 * and closes on as events. Connect parses IP and starts the base session's connection to IP and
 * PortNo. The base class then calls the overrides. OnDataReceived copies the received slice and
 * raises TCPDataRecieved_Event, and OnClosed raises ConnState_event with false, the only value
 * this class ever reports. OnError writes a description to the debug output and closes the session
 * while it is still connected.
 */
using System;
using System.Net.Sockets;
using SuperSocket.ClientEngine;
using System.Threading;
using System.Net;
namespace Calvonia.Commom.Communication.ToolsConn
{
    public class TcpHelper : AsyncTcpSession
    {
        #region 参数代替
        private string _ip;

        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        private int PortNo;



        #endregion


        /// <summary>
        /// TCP数据接收触发
        /// </summary>
        public event Action<byte[]> TCPDataRecieved_Event;

        /// <summary>
        /// 连接状态触发
        /// </summary>
        public event Action<bool> ConnState_event;




        private ManualResetEvent manualEvent;

        /// <summary>
        /// Only stores the endpoint values; nothing connects until Connect is called.
        /// </summary>
        public TcpHelper(string ip, int portNo) : base()
        {
            _ip = ip;
            PortNo = portNo;
            manualEvent = new ManualResetEvent(false);
        }



        #region Tcp 数据连接，数据发送

        /// <summary>
        /// 开始连接
        /// </summary>
        public void Connect()
        {

            IPAddress iPAddress;
            if (IPAddress.TryParse(IP, out iPAddress))
            {//验证,ip及有效性
            }

            #region Tcp连接

            try
            {
                // Exceptions from starting the connection are caught below and not reported to the
                // caller.
                this.Connect(new IPEndPoint(iPAddress, PortNo)); //异步连接一直打开着，只要接受数据
                System.Diagnostics.Debug.WriteLine("连接成功....." + IP + ":" + PortNo);

                    #region 线程切换
                    // Starts a thread that runs ConnectListen.
                    System.Threading.Thread tecpCClintThread = new System.Threading.Thread(new System.Threading.ThreadStart(ConnectListen));
                tecpCClintThread.Start();

                #endregion


            }
            catch (Exception)
            {
            }
            #endregion


        }

        public void ConnectListen()
        {
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data"></param>
        public bool Send(byte[] data)
        {
            // Sends the whole array through the base session and returns true whether or not the
            // send goes through.
            this.Send(data, 0, data.Length);
            return true;
        }




        #region 异步方式 ，处理断连问题
        protected override void OnConnected()
        {


            System.Diagnostics.Debug.WriteLine("OnConnected....");


            // Only writes the remote endpoint to the debug output; no event is raised here.
            if (!base.IsConnected)
            {

                return;
            }

            if (base.IsConnected)
            {
                System.Diagnostics.Debug.WriteLine(this.RemoteEndPoint.ToString() + "");

            }


        }

        protected override void OnClosed()
        {
            if (ConnState_event != null)
            {
                ConnState_event(false);
            }
        }

        protected override void OnError(Exception e)
        {
            System.Diagnostics.Debug.WriteLine("OnError....");
            // Errors while no connection is up stop after the first debug line.
            if (!base.IsConnected)
            {

                return;
            }


            string errorDesc = "";
            // Socket error codes for refused, reset and aborted connections are mapped to text,
            // and any inner exception message replaces that text.
            if (e is SocketException) //由网络问题引发的
            {
                switch (((System.Net.Sockets.SocketException)e).SocketErrorCode)
                {
                    case System.Net.Sockets.SocketError.ConnectionRefused:
                        errorDesc = "探头设备上异常";
                        break;
                    case System.Net.Sockets.SocketError.ConnectionReset:
                        errorDesc = "探头设备掉电上电、线路接触不良等情况";
                        break;
                    case System.Net.Sockets.SocketError.ConnectionAborted:
                        errorDesc = "探头设备主动关闭";
                        break;
                    default:
                        errorDesc = "";
                        break;
                }

            }

            if (e.InnerException != null)//TcpClient.EndConnect抛出了异常
            {
                errorDesc = e.InnerException.Message;
            }
            System.Diagnostics.Debug.WriteLine("OnError....errorDesc=" + errorDesc);

            // An error while connected closes the session.
            if (this.IsConnected)
            {
                this.Close();
            }


            System.Diagnostics.Debug.WriteLine("OnError....new触发连接失败");

        }

        protected override void OnDataReceived(byte[] data, int offset, int length)
        {
            System.Diagnostics.Debug.WriteLine("AsyncTcpSession OnDataReceived....");

            if (this.TCPDataRecieved_Event != null)
            {
                // Only the slice from offset for length bytes is copied into a new array, and that
                // array is what subscribers get.
                byte[] received = new byte[length];
                Array.Copy(data, offset, received, 0, length);
                this.TCPDataRecieved_Event(received);
            }


        }
        #endregion





        #endregion

    }
}
