/*
 * Implements a UDP endpoint, bound to a local address, that runs one background receive loop and
 * pairs each send with a wait for any incoming datagram. Connect starts the loop once; the loop
 * awaits ReceiveAsync, which sets manualEvent, and passes each datagram's bytes to
 * UDPDataRecieved_Event. Send resets the event, starts SendAsync without awaiting it, and waits up
 * to 3 s. Close stops the loop by clearing _isConnect and closing the client, which fails the
 * pending receive.
 */
using AppHelper;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace PeltaNix
{
    /// <summary>
    /// UDP 数据处理
    /// </summary>
    public class UDPHelper
    {
        #region 变量
        private UdpClient _udpClient;

        //字节数组接收数据处理方法,上层使用
        public event Action<byte[]> UDPDataRecieved_Event;

        //UDP线程
        private Task _task;
        //线程是否启动，连接状态
        private bool _isConnect;
        CancellationTokenSource cts = new CancellationTokenSource();

        ManualResetEvent manualEvent = new ManualResetEvent(false);
        #endregion


        #region 构造

        /// <summary>
        /// Leaves _udpClient null, so Connect, Send and Close need the (ip, port) constructor.
        /// </summary>
        public UDPHelper()
        { }

        public UDPHelper(string ip, int port)
        {
             // Binds to a concrete local IP and port, where port 0 picks a free port. Broadcast is
             // enabled so the remote endpoint may be a broadcast address.
             _udpClient = new UdpClient(new IPEndPoint(IPAddress.Parse(ip), port));
            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
        }
        #endregion
        #region 方法
        public void Connect()
        {
            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
            _isConnect = true;

            // Only the first Connect on an instance starts the loop; later calls only set the
            // flag.
            if (_task == null)
            {
                // StartNew with an async lambda returns a Task<Task>, so _task completes at the
                // first await, not when the loop ends.
                _task = Task.Factory.StartNew(async () =>
                {
                    while (_isConnect)
                    {

                        cts = new CancellationTokenSource();
                        UdpReceiveResult result;
                        try
                        {
                            result = await ReceiveAsync();
                        }
                        catch (SocketException)
                        {
                            // A SocketException is skipped and receiving resumes. Any other
                            // exception, such as ObjectDisposedException after Close, ends the
                            // loop.
                            continue;
                        }
                        // Data received before a handler is attached is dropped.
                        UDPDataRecieved_Event?.Invoke(result.Buffer);

                    }
                });
            }
        }
        public void Close()
        {
            // Clearing _isConnect before closing lets ReceiveAsync skip logging the
            // ObjectDisposedException that follows.
            cts.Cancel();
            _isConnect = false;
            _udpClient.Close();
        }

        public void Dispose()
        {
            _isConnect = false;
            _udpClient.Close();
            _udpClient.Dispose();
        }
        #endregion


        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public bool Send(byte[] data, IPEndPoint endPoint)
        {
            // Reset before sending, as TCP does, so a fast reply still counts; success means any
            // datagram arrived within 3 s.
            manualEvent.Reset();
            // SendAsync is not awaited, so send errors are not observed here; only the reply wait
            // decides the result.
            _udpClient.SendAsync(data, data.Length, endPoint);
            bool notTO = manualEvent.WaitOne(3000);
            if (false == notTO)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        public void Receive()
        {
            IPEndPoint anyIP = new IPEndPoint(IPAddress.Any, 0);
            byte[] result = _udpClient.Receive(ref anyIP);
        }


        /// <summary>
        /// 异步接收数据
        /// </summary>
        /// <returns></returns>
        public async Task<UdpReceiveResult> ReceiveAsync()
        {
            try
            {
                UdpReceiveResult Result = await _udpClient.ReceiveAsync();
                manualEvent.Set();
                return Result;
               
            }
            catch (System.ObjectDisposedException ex)
            {
                if (_isConnect)
                    LogHelper.Info.AddLogStr(ex.Message, LogLevel.Error);
                throw;
            }
            catch (Exception ex)
            {
                LogHelper.Info.AddLogStr(ex.Message, LogLevel.Error);
                throw;
            }
        }

    }
}
