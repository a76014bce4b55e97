/*
 * Manages outgoing WebSocket client connections by key, keeping each one's state in static
 * dictionaries shared by all instances. ConnectAsync closes any existing connection for the key,
 * opens a new client, starts one receive loop and one send loop, then publishes the list of
 * connected keys through AppGlobal. The receive loop parses each message as a command. Collected
 * frames go to DataFrameList and to the key's queue, while state and online-test replies close the
 * connection and report status through SocketSend. The send loop drains the key's queue every 100
 * ms, and Close removes the key everywhere, closes the socket and publishes the keys that remain.
 */
using DevOperate;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication.WebSocket
{
    public class WebSocketOpr
    {
        /// <summary>
        /// Presence of a key here is the only thing Close checks before cleaning up.
        /// </summary>
        public static ConcurrentDictionary<string, ClientWebSocket> WebSocketClints = new ConcurrentDictionary<string, ClientWebSocket>();
        /// <summary>
        /// These task handles are stored so Close can drop them; nothing here awaits them.
        /// </summary>
        public static ConcurrentDictionary<string, Task> SendsTask = new ConcurrentDictionary<string, Task>();
        public static ConcurrentDictionary<string, Task> ReceivesTask = new ConcurrentDictionary<string, Task>();
        /// <summary>
        /// Queue of frames to send for each key; the receive loop closes any connection whose key
        /// has no queue here.
        /// </summary>
        public static ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> DevFrameList = new ConcurrentDictionary<string, ConcurrentQueue<DataFrame>>();
        /// <summary>
        /// Set to true for the value carried in an online-test reply.
        /// </summary>
        public static ConcurrentDictionary<string, bool> OnlineTestList = new ConcurrentDictionary<string, bool>();
        public static ConcurrentDictionary<string, AsyncTcpSession> SocketList = new ConcurrentDictionary<string, AsyncTcpSession>();
        /// <summary>
        /// 主动连接设备
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public async Task ConnectAsync(string key, string url)
        {
            // Exceptions are caught and discarded, so the returned task completes normally even
            // when connecting fails.
            try
            {
                if (WebSocketClints.ContainsKey(key))
                {
                    // Close also removes the key's queue, so whether one existed is recorded first
                    // and an empty one put back; frames still queued are lost.
                    bool hadQueue = DevFrameList.ContainsKey(key);
                    await Close(key);
                    if (hadQueue)
                    {
                        DevFrameList.TryAdd(key, new ConcurrentQueue<DataFrame>());
                    }
                }
                ClientWebSocket client = new ClientWebSocket();
                await client.ConnectAsync(new Uri(url), CancellationToken.None);
                WebSocketClints.TryAdd(key, client);
                // Both loops start without being awaited and run until the socket leaves the Open
                // state.
                var ReceiveTask = ReceiveMessages(client, key);
                var SendTask = SendMessages(client, key);
                ReceivesTask.TryAdd(key, ReceiveTask);
                SendsTask.TryAdd(key, SendTask);
                // The value is a snapshot list of the keys connected at this moment.
                if (AppGlobal.CachedParameters.ContainsKey(AppGlobalKey.WebScoketConnect))
                    AppGlobal.CachedParameters[AppGlobalKey.WebScoketConnect] = WebSocketClints.Keys.ToList();
                else
                    AppGlobal.CachedParameters.Add(AppGlobalKey.WebScoketConnect, WebSocketClints.Keys.ToList());
                AppGlobal.SendJsonString(AppGlobalKey.WebScoketConnect);
            }
            catch (Exception)
            {
            }
        }

        private async Task ReceiveMessages(ClientWebSocket client, string key)
        {
            // Each receive writes into the start of this buffer, and the whole buffer, not
            // result.Count bytes, is handed to the parser.
            byte[] buffer = new byte[8192];
            while (true)
            {
                try
                {
                    //在加载的时候就会创建这个队列, 如果没有则说明非法连接
                    if (!DevFrameList.ContainsKey(key))
                    {
                        // The loop is not left here; it goes on to ReceiveAsync on the same
                        // client.
                        await Close(key);
                    }
                    var result = await client.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    // Close will skip CloseAsync here because the state is CloseReceived.
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await Close(key);
                        break;
                    }
                    var JsonPram = ByteTransmissionHelper.RecvJsonParam(buffer);
                    switch (JsonPram.Cmd)
                    {
                        // The frame is stored globally and also queued, so SendMessages sends it
                        // back on this socket as a Frame command.
                        case CommType.Collect:
                            DataFrame dataFrame = JsonHelper.SpeedJObjectToT<DataFrame>(JsonPram.Values);
                            DataFrameList.TryAdd(dataFrame);
                            DevFrameList[key].Enqueue(dataFrame);
                            break;
                        // The connection is closed first, then state is reported to "monitor-"
                        // plus LinkKey, e.g. LinkKey "7" gives "monitor-7".
                        case CommType.State:
                            await Close(key);
                            AsyncTcpSession asyncTcpSession = JsonHelper.SpeedJObjectToT<AsyncTcpSession>(JsonPram.Values);
                            string interconnect = "monitor-" + asyncTcpSession.LinkKey;
                            await SocketSend.SendState(true, interconnect, asyncTcpSession.Key, asyncTcpSession.MonitorCode);
                            break;
                        // The reply's value string is marked online, then state is sent under this
                        // connection's key with "0" for both codes.
                        case CommType.OnlineTest:
                            WebSocketOpr.OnlineTestList[JsonPram.Values.ToString()] = true;
                            await Close(key);
                            await SocketSend.SendState(true, key, "0", "0");
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    //buffer置空
                    Array.Clear(buffer, 0, buffer.Length);
                    // Errors are tolerated while the socket stays Open; once it is not, the loop
                    // ends.
                    if (client.State != WebSocketState.Open)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 断开链接时会出现异常
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        private async Task SendMessages(ClientWebSocket client, string key)
        {
            // The queue is looked up once, so if it is later replaced for the same key this loop
            // keeps reading the old one.
            var DevFrames = DevFrameList[key];
            while (true)
            {
                DataFrame datas;
                // Each frame is one binary message, sent 100 ms apart: five queued frames take
                // about 500 ms.
                while (DevFrames.TryDequeue(out datas))
                {
                    byte[] Jsonbuffer = ByteTransmissionHelper.SendJsonParam(JsonParamEx.ParamEx(CommType.Frame, datas));
                    if (client.State == WebSocketState.Open)
                    {
                        await client.SendAsync(new ArraySegment<byte>(Jsonbuffer, 0, Jsonbuffer.Length), WebSocketMessageType.Binary, true, CancellationToken.None);
                        await Task.Delay(100);
                    }
                    else
                    {
                        // Close is not awaited, and the frame just dequeued is not sent.
                        Close(key);
                        break;
                    }
                }
                if (client.State != WebSocketState.Open)
                {
                    break;
                }
                await Task.Delay(100);
            }
        }

        public async Task Close(string key)
        {
            // A second Close for the same key does nothing, which matters because both loops and
            // ConnectAsync may call it.
            if (WebSocketClints.ContainsKey(key))
            {
                ClientWebSocket client;
                WebSocketClints.TryRemove(key, out client);
                ConcurrentQueue<DataFrame> Queue;
                DevFrameList.TryRemove(key, out Queue);
                Task task;
                ReceivesTask.TryRemove(key, out task);
                SendsTask.TryRemove(key, out task);
                if (client.State != System.Net.WebSockets.WebSocketState.CloseReceived)
                {
                    await client.CloseAsync(WebSocketCloseStatus.NormalClosure, "Closing", CancellationToken.None);
                }
                // The same snapshot of remaining keys is published under the disconnect key.
                if (AppGlobal.CachedParameters.ContainsKey(AppGlobalKey.WebScoketDisConnect))
                    AppGlobal.CachedParameters[AppGlobalKey.WebScoketDisConnect] = WebSocketClints.Keys.ToList();
                else
                    AppGlobal.CachedParameters.Add(AppGlobalKey.WebScoketDisConnect, WebSocketClints.Keys.ToList());

                AppGlobal.SendJsonString(AppGlobalKey.WebScoketDisConnect);
            }

        }
    }
}
