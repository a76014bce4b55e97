/*
 * Wraps a UdpClient that listens on a local port and raises UDPDataRecieved_Event for each
 * non-empty datagram. Connect or Receive sets _isConnect and starts ReceiveLoop on the thread
 * pool. That loop awaits ReceiveAsync and stops when it gets an empty result, which ReceiveAsync
 * returns after a receive fails. Close clears _isConnect, so the loop ends at its next check.
 * Dispose releases the socket, so a pending receive fails. Send and SendAsync use the same socket,
 * so datagrams leave from the listening port.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Calvonia.Commom.Communication.ToolsConn
{
    public class UDPHelper
    {
        private UdpClient _udpClient;

        /// <summary>
        /// UDP数据接收触发
        /// </summary>
        public event Action<byte[]> UDPDataRecieved_Event;
        ManualResetEvent manualEvent;

        private CancellationTokenSource cts;

        Task _task = null;
        /// <summary>
        /// Creates no socket, and manualEvent and cts stay null.
        /// </summary>
        public UDPHelper()
        {

        }

        /// <summary>
        /// Both branches bind to every local address on the given port; the ip value only chooses
        /// between them and is never parsed.
        /// </summary>
        public UDPHelper(string ip, int port)
        {
            if (string.IsNullOrWhiteSpace(ip))
            {
                _udpClient = new UdpClient(port);
            }
            else
            {
                _udpClient = new UdpClient(new IPEndPoint(IPAddress.Parse("0.0.0.0"), port));
            }

            manualEvent = new ManualResetEvent(false);

            cts = new CancellationTokenSource();
        }

        /// <summary>
        /// 连接
        /// </summary> 
        public void Connect()
        {
            try
            {
                // Close runs first and clears _isConnect, and the flag is set again before the
                // loop starts.
                Close();
                _isConnect = true;
                // The receive loop passes each received datagram to UDPDataRecieved_Event.
                _task = Task.Run(() => ReceiveLoop());
            }
            catch (Exception ex)
            {
            }
        }

        public void Close()
        {
            try
            {
                _isConnect = false;
                if (cts != null)
                {
                    cts.Cancel();
                }
            }
            catch (Exception ex)
            {

            }
        }

        public void Dispose()
        {
            if (_udpClient != null)
            {
                _udpClient.Dispose();
            }
        }

        public void Send(byte[] data, IPEndPoint endPoint)
        {
            try
            {
                // Send failures are caught and dropped without notice.
                _udpClient.Send(data, data.Length, endPoint);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Loop flag read by ReceiveLoop and Start; setting it to false stops both at their next
        /// check.
        /// </summary>
        private bool _isConnect = false;
        public bool SendAsync(byte[] data, IPEndPoint endPoint)
        {
            try
            {
                // Returns false only for exceptions thrown before the send task starts; the task
                // is not awaited, so later send failures still return true.
                _udpClient.SendAsync(data, data.Length, endPoint);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public void Receive()
        {
            _isConnect = true;
            _task = Task.Run(() => ReceiveLoop());
        }

        private async Task ReceiveLoop()
        {
            while (_isConnect)
            {
                UdpReceiveResult result = await ReceiveAsync();
                // After a receive exception ReceiveAsync returns a default UdpReceiveResult, whose
                // Buffer is null, so this check ends the loop.
                if (result.Buffer == null || result.Buffer.Length == 0)
                {
                    break;
                }
                UDPDataRecieved_Event?.Invoke(result.Buffer);
            }
        }

        public async Task<UdpReceiveResult> ReceiveAsync()
        {
            UdpReceiveResult data = new UdpReceiveResult();
            while (true)
            {
                try
                {
                    data = await _udpClient.ReceiveAsync();
                }
                catch (ObjectDisposedException ex)
                {
                    break;
                }
                catch (Exception ex)
                {
                    break;
                }
                // Zero-length datagrams are skipped, and receiving repeats.
                if (data.Buffer.Length > 0)
                {
                    return data;
                }
            }

            // After a failed receive, a long-running task runs Start, which receives while
            // _isConnect is true, sets manualEvent on the first non-empty datagram and returns,
            // and disposes the client if its loop ends.
            Task task = Task.Factory.StartNew(async () => { await Start(); }, TaskCreationOptions.LongRunning);
            return data;
        }
        private async Task Start()
        {
            while (_isConnect)
            {
                UdpReceiveResult data;
                try
                {
                    data = await _udpClient.ReceiveAsync();
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (Exception)
                {
                    break;
                }
                if (data.Buffer.Length > 0)
                {
                    manualEvent.Set();
                    return;
                }
            }
            Dispose();
        }
    }
}
