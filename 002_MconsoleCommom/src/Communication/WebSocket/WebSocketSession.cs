/*
 * Client session over System.Net.WebSockets. Connect opens a ClientWebSocket to _url and starts a
 * receive loop without awaiting it. Each complete message that is at least 6 bytes long and begins
 * with the four fixed prefix bytes becomes a DataFrame raised through DataReceived; any other
 * message closes the session and raises Disconnected. Send writes a frame as one UTF-8 JSON text
 * message, and Disconnect releases the socket without raising any event.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Mconsole.Commom.Communication.Interface;
using System.Timers;
using System.Threading;
using System.Net.WebSockets;
using DevOperate;

namespace Mconsole.Commom.Communication.WebSocket
{
    /// <summary>
    /// 实现通讯的接口
    /// </summary>
    public class WebSocketSession : IConnection, IDisposable
    {
        // 连接Token
        private string _connectionToken;
        // 是否已经连接
        private bool _isConnected;

        /// <summary>
        /// 获取连接令牌
        /// </summary>
        public string ConnectionToken => _connectionToken;

        /// <summary>
        /// 获取是否链接
        /// </summary>
        public bool IsConnected => _isConnected;
        /// <summary>
        /// Replaced by each Connect and set to null by Disconnect. A receive loop keeps the
        /// instance it started with.
        /// </summary>
        public ClientWebSocket _client;

        public string _url;

        /// <summary>
        /// Socket 协议地址
        /// </summary>
        public string URL { get; set; }

        public event Action<string, DataFrame> DataReceived;

        /// <summary>
        /// 断开连接通知
        /// </summary>
        public event EventHandler Disconnected;

        // 通讯的唯一索引
        public WebSocketSession(string key, string url)
        {
            _connectionToken = key;
            _url = url;

        }

        /// <summary>
        /// 连接到远程服务器
        /// </summary>
        public async Task<bool> Connect()
        {
            // An open client is disposed before it is replaced. A client in any other state is
            // simply overwritten.
            if (_client != null && _client.State == WebSocketState.Open)
            {
                _client.Dispose();
            }
            _client = new ClientWebSocket();
            CancellationTokenSource cancellation = new CancellationTokenSource();
            // If connecting fails, the exception reaches the caller and _isConnected is left
            // unchanged.
            await _client.ConnectAsync(new Uri(_url), cancellation.Token);
            // The returned task is not awaited, so the loop runs in the background and ends on its
            // own when this client leaves the Open state.
            var t = ReceiveMessages(_client, _connectionToken);
            if (_client.State == WebSocketState.Open)
            {
                _isConnected = true;
            }
            // Returns true whenever ConnectAsync completes. Only IsConnected reflects whether the
            // socket is actually open.
            return true;
        }


        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Disconnect()
        {
            // Disposes the socket without a close handshake and without raising Disconnected. Only
            // CloseAndNotify raises that event.
            if (_client != null)
            {
                _client.Dispose();
                _client = null;
            }
            _isConnected = false;

        }
        /// <summary>
        /// 释放会话的资源
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data"></param>
        public async Task<bool> Send(DataFrame data)
        {
            // Returns false when there is no client, when the socket is not open, or when
            // serializing or sending throws.
            if(_client != null &&  _client.State == WebSocketState.Open)
            {
                try
                {
                    var obj = data.ToJson();
                    byte[] buffer = Encoding.UTF8.GetBytes(obj);
                    await _client.SendAsync(new ArraySegment<byte>(buffer), WebSocketMessageType.Text, true, CancellationToken.None);
                    return true;
                }
                catch (Exception ex)
                {
                    
                }
            }
            return false;
        }
     
        private async Task ReceiveMessages(ClientWebSocket client, string key)
        {
            while (client.State == WebSocketState.Open)
            {
                byte[] arrRecvmsg;
                try
                {
                    arrRecvmsg = await ReceiveMessageAsync(client, key);
                }
                catch (Exception)
                {
                    // A failed receive ends the loop; the session is closed only if this loop
                    // still belongs to the current client.
                    if (client == _client)
                    {
                        await CloseAndNotify();
                    }
                    return;
                }
                // The SFID comes from byte 4 and the SubID from byte 5, while Data holds the whole
                // message, prefix included. A close message from the server arrives as an empty
                // array, fails the length check, and leads to CloseAndNotify.
                if (arrRecvmsg.Length >= 6 && arrRecvmsg[0] == 0xFF &&arrRecvmsg[1] == 0xF1 && arrRecvmsg[2] == 0x98 && arrRecvmsg[3] == 0x90)
                {
                    DataReceived?.Invoke(_connectionToken, new DataFrame()
                    {
                        DevID = key,
                        SFID = (SFID)Convert.ToInt32(arrRecvmsg[4]),
                        SubID = Convert.ToInt32(arrRecvmsg[5]),
                        Data = arrRecvmsg
                    });
                }
                else
                {
                    await CloseAndNotify();
                }

            }
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        /// <param name="client">客户端</param>
        /// <param name="key">证章</param>
        /// <returns></returns>
        public async Task<byte[]> ReceiveMessageAsync(ClientWebSocket client, string key)
        {
            // Fragments are appended until EndOfMessage is set. For example, a 40,000-byte message
            // takes three reads of 16,384, 16,384 and 7,232 bytes.
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] buffer = new byte[1024 * 16];
                WebSocketReceiveResult receiveResult;
                do
                {
                    receiveResult = await client.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    ms.Write(buffer, 0, receiveResult.Count);
                } while (!receiveResult.EndOfMessage);

                var response = ms.ToArray();
                return response;
            }
        }

        private async Task CloseAndNotify()
        {
            if (_client != null)
            {
                // A socket that is still Connecting, or already Aborted or Closed, is not sent a
                // close frame. Errors from CloseAsync are ignored so that cleanup continues.
                if (_client.State != WebSocketState.Aborted &&
                    _client.State != WebSocketState.Closed &&
                    _client.State != WebSocketState.Connecting)
                {
                    try
                    {
                        await _client.CloseAsync(WebSocketCloseStatus.NormalClosure, "", new CancellationToken());
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            // Disconnected is raised after the socket is released, every time this method runs.
            Disconnect();
            Disconnected?.Invoke(this, new EventArgs());
        }
    }
}
