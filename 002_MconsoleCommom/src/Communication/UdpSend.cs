/*
 * Runs one background loop that sends queued DataFrames to devices over UDP and waits
 * synchronously for each reply. ConnectUDP(key) creates a bound datagram socket per "ip:port" key
 * and records it in UdpSocketList, AppEnvironment's session table and OnlineTestList.
 * SendThreadStart runs Send on a Task; each pass copies the socket list, takes one frame per key
 * from DevFrameList, finds its descriptors by frame serial number, sends the bytes and retries
 * until a reply ending in 0x90 arrives or two attempts fail. CloseUDP drops a key, which also
 * stops its retrying; SendThreadClose ends the loop after its current pass.
 */
using DevOperate;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;

namespace Mconsole.Commom.Communication
{
    public class UdpSend
    {
        /// <summary>
        /// Null until the first SendThreadStart; its Status keeps a second loop from starting while
        /// one runs.
        /// </summary>
        public static Task SendThd = null;
        /// <summary>
        /// Loop condition of Send; cleared by SendThreadClose and set again by SendThreadStart.
        /// </summary>
        public static bool isAppRunning = true;

        public delegate void Reconnect(string key);
        public delegate void OffLine(string key);

        public static event OffLine DevOffLine;//监听而设的离线事件 
        public static event Reconnect DevReconnect;

        /// <summary>
        /// Send looks up and dequeues from these queues under lockObj_IsConnectSuccess; a key
        /// without a queue is skipped.
        /// </summary>
        public static Dictionary<string, Queue<DataFrame>> DevFrameList = new Dictionary<string, Queue<DataFrame>>();
        public static Dictionary<string, bool> OnlineTestList = new Dictionary<string, bool>();
        public static Dictionary<string, Queue<byte[]>> ReceiveDataList = new Dictionary<string, Queue<byte[]>>();
        /// <summary>
        /// Maps "ip:port" keys to sockets; ConnectUDP adds and CloseUDP removes entries under the
        /// lock, and Send iterates a copy.
        /// </summary>
        public static Dictionary<string, NetSocket> UdpSocketList = new Dictionary<string, NetSocket>();

        /// <summary>
        /// Guards UdpSocketList, the DevFrameList lookups and dequeues, and OnlineTestList changes
        /// in the connect and close methods; SetOnlineState and the retry loop's ContainsKey check
        /// read OnlineTestList without it.
        /// </summary>
        static object lockObj_IsConnectSuccess = new object();
        /// <summary>
        /// Incremented once per send attempt and used only in log text.
        /// </summary>
        private static long received_count = 0;
        private static bool wait = false;         //开启重发必选设置等待时间字段。
        private static bool isTesting = false;

        /// <summary>
        /// Receive timeout in milliseconds, applied before every ReceiveFrom in Send.
        /// </summary>
        static int timeout = 1000;
        private static bool _resucc = false;
        private static byte[] write = null;
        private static NetSocket udpNetSock = null;

        private static ManualResetEvent connectDone = new ManualResetEvent(false);
        /// <summary>
        /// Send resets this before each frame's retry loop, and the loop runs while it is unset, so
        /// within Send the loop ends only through break.
        /// </summary>
        private static ManualResetEvent sendSuspend = new ManualResetEvent(false);
        private static ManualResetEvent receiveDone = new ManualResetEvent(false);
        /// <summary>
        /// Passed to TestRunLogic: cleared when a frame is taken or a receive fails, and set when a
        /// frame has no descriptors.
        /// </summary>
        static bool waitOne = false;
        private static IPEndPoint serverIp;
        /// <summary>
        /// Declared async but contains no await, so the whole loop runs synchronously on the thread
        /// of the Task created in SendThreadStart, and that Task stays Running until isAppRunning
        /// is false.
        /// </summary>
        private async static void Send()
        {
            while (isAppRunning)
            {
                // Copying under the lock lets ConnectUDP and CloseUDP change UdpSocketList during
                // a pass without breaking the enumeration; a socket removed meanwhile is still
                // visited once.
                Dictionary<string, NetSocket> UdpSocketListCopy;
                lock (lockObj_IsConnectSuccess)
                    UdpSocketListCopy = new Dictionary<string, NetSocket>(UdpSocketList);
                foreach (var udpSocket in UdpSocketListCopy)
                {

                    string key = udpSocket.Key;
                    Queue<DataFrame> devicesQueue = new Queue<DataFrame>();
                    lock (lockObj_IsConnectSuccess)
                        if (DevFrameList.ContainsKey(key))
                            devicesQueue = DevFrameList[key];
                    if (devicesQueue != null)
                    {



                        // One frame per key per pass. Worked example: with three keys each holding
                        // a frame and none skipped, a pass takes at least 3 × 50 + 100 = 250 ms
                        // plus every key's 500 ms wait and reply time, so a key gets at most one
                        // frame per such pass.
                        if (devicesQueue.Count > 0)
                        {
                            waitOne = false;
                            DataFrame write;
                            lock (lockObj_IsConnectSuccess)
                                write = devicesQueue.Dequeue();
                            // The IP is the text before the first colon, e.g. key "host:5000"
                            // gives "host".
                            string ip = key.Split(':')[0];
                            NetSocket netSocket = udpSocket.Value as NetSocket;
                            // continue here and further down skips the 50 ms pause at the end of
                            // this key's turn.
                            if (write == null) continue;
                            LogHelper.Write("发送前检查socket开闭性", LogType.DEBUG);


                            // The frame's serial number selects the descriptor rows that drive the
                            // test logic.
                            BaseMode baseMode = write.GetDataMode(reParaJson: false);
                            ushort frNo = baseMode.WData_FrSerialno;

                            List<CFunIndex> compareFunIndex = null;

                            try
                            {
                                compareFunIndex = CFunIndexOPr.GetCompareByFrameIndexNo(frNo);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.Write("UDP_Send:" + ex.ToString(), LogType.ERROR);
                            }
                            // The frame is already dequeued, so after a failed lookup it is
                            // dropped, not retried.
                            if (compareFunIndex == null || compareFunIndex.Count < 1)
                            {
                                waitOne = true;//出错后不推奖数据帧，保证服务器主动监听
                                LogHelper.Write("获取帧描述信息出错！", LogType.ERROR);
                                continue;
                            }


                            // The first descriptor supplies the test id and data rows; compare,
                            // chosen next, is descriptor 1 when there are at least two and this
                            // first one otherwise.
                            CFunIndex run = compareFunIndex[0];

                            string testId = run.TestId;

                            bool isContinueTest = false;

                            CFunIndex compare = null;

                            int counter = 0;
                            DateTime dtStart = DateTime.Now;

                            if (isContinueTest)//重发
                            {
                                compare = compareFunIndex[2];
                            }
                            else if (compareFunIndex.Count > 1)
                            {
                                compare = compareFunIndex[1];
                            }
                            else
                            {
                                compare = run;
                            }
                            string c = compare.返回帧;
                            if (c != null && compareFunIndex.Count > 1 && "若返回帧不长期雷同，需要提取帧中的关键词进行对比".Contains(c))
                            {
                                c = compareFunIndex[1].返回帧;
                            }
                            // frame is fixed here, so every attempt in the loop sends these same
                            // MAC bytes.
                            write.Data = baseMode.MacByteArr;
                            byte[] frame = write.Data;
                            // sendSuspend is set and then reset at once, leaving it unset as the
                            // retry loop starts; connectDone stays set.
                            sendSuspend.Set();
                            connectDone.Set();

                            sendSuspend.Reset();
                            while (sendSuspend.WaitOne(0) == false)
                            {
                                // Every attempt begins with a 500 ms wait, the first one included.
                                Thread.Sleep(500);

                                // CloseUDP removes the key from OnlineTestList, which ends
                                // retrying for a closed device at this check.
                                if (!OnlineTestList.ContainsKey(key))
                                {
                                    break;
                                }
                                // Worked example: two timeouts raise counter to 2, the receive
                                // catch below already calls ConvertReReceiveFrames once, and the
                                // next pass lands here, calls it again and breaks without a third
                                // send.
                                if (counter > 1)
                                {
                                    try
                                    {
                                        write = baseMode.ConvertReReceiveFrames(0x98, false);
                                        break;

                                    }
                                    catch (Exception ex)
                                    {
                                        LogHelper.Write(ex.ToString(), LogType.ERROR);
                                        break;
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // Synchronous send to the endpoint fixed by ConnectUDP.
                                        netSocket.TheSocket.SendTo(frame, 0, frame.Length, SocketFlags.None, netSocket.RemoteEP);

                                        LogHelper.Write("发送：004 " + ArrayHelper.byteToHexStr(baseMode.MacByteArr), LogType.REQUEST);
                                        if (write.DataText.Length > 0)
                                        {
                                            LogHelper.Write("发送：扩展帧部分 "  + write.DataText, LogType.REQUEST);
                                        }
                                        try
                                        {
                                            //接收
                                            received_count += 1;
                                            receiveDone.Reset();
                                            netSocket.Buffer = null;
                                            byte[] buf = new byte[1024];
                                            // The reply is read into a local 1024-byte buffer from
                                            // any sender; end starts as Any:0 and is not compared
                                            // with RemoteEP afterwards.
                                            IPEndPoint point = new IPEndPoint(IPAddress.Any, 0);
                                            EndPoint end = point;


                                            try
                                            {
                                                // If no datagram arrives within timeout (1000 ms),
                                                // ReceiveFrom throws and the catch below counts the
                                                // attempt as failed.
                                                netSocket.TheSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, timeout);
                                                var recsize = netSocket.TheSocket.ReceiveFrom(buf, ref end);
                                                if (recsize > 0)
                                                {

                                                    byte[] recData = new byte[recsize];
                                                    Array.Copy(buf, 0, recData, 0, recsize);
                                                    LogHelper.Write("接收：004 " + ArrayHelper.byteToHexStr(recData), LogType.REQUEST);
                                                    // Every reply goes to ReceiveReportHandler before
                                                    // its last byte is checked.
                                                    DataFramePacketHelper.ReceiveReportHandler(recData);
                                                    // A reply ending in 0x90 completes the frame:
                                                    // TestRunLogic runs with the chosen descriptors, its
                                                    // out results are discarded, and the retry loop is
                                                    // left.
                                                    if (recData[recData.Length - 1] == 0x90)
                                                    {
                                                        dtStart = DateTime.Now;
                                                        TestLogicHelper.TestRunLogic(ip, run.DataRows, recData, out string message, out bool succ, out bool waitCommand, compare, waitOne: waitOne, clientId: key);
                                                        counter = 0;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        // Any other reply counts as a failed attempt.
                                                        LogHelper.Write("获取数据:" + ArrayHelper.byteToHexStr(recData), LogType.DEBUG);

                                                        //重发机制
                                                        isContinueTest = false;
                                                        _resucc = false;
                                                        counter = counter + 1;
                                                    }
                                                    LogHelper.Write(ip + " " + testId + " 第" + counter.ToString() + "次命令测试。", LogType.DEBUG);
                                                }
                                                else
                                                {
                                                    LogHelper.Write(ArrayHelper.byteToHexStr(baseMode.MacByteArr) + "\r\n共  " + received_count + "发送\r\n接收失败", LogType.DEBUG);
                                                }
                                            }
                                            catch
                                            {
                                                // Timeout or socket error while receiving.
                                                // Dispatcher.Invoke blocks this thread until the UI
                                                // dispatcher has run the empty action.
                                                waitOne = false;
                                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                                {
                                                }));
                                                isContinueTest = false;
                                                _resucc = false;
                                                counter = counter + 1;
                                                if (counter > 1)
                                                {
                                                    try
                                                    {
                                                        write = baseMode.ConvertReReceiveFrames(0x98, false);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        LogHelper.Write(ex.ToString(), LogType.ERROR);
                                                        // A failed conversion leaves the retry loop at once.
                                                        break;
                                                    }


                                                }

                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Failures outside the receive step are logged;
                                            // counter is not raised, so the frame is attempted
                                            // again.
                                            LogHelper.Write(ArrayHelper.byteToHexStr(baseMode.MacByteArr) + "\r\n共  " + received_count.ToString() + "发送\r\n接收失败", LogType.DEBUG);
                                            LogHelper.Write(ArrayHelper.byteToHexStr(baseMode.MacByteArr) + "\r\n发送命令失败：" + ex.ToString(), LogType.ERROR);
                                        }
                                        finally
                                        {

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed SendTo, for example on a closed socket, counts
                                        // as an attempt and moves on to the next pass of the retry
                                        // loop.
                                        LogHelper.Write("242:" + ex.ToString(), LogType.DEBUG);
                                        counter = counter + 1;
                                        receiveDone.Set();
                                        continue;
                                    }
                                }

                            }
                        }
                    }
                    // Pause between keys.
                    Thread.Sleep(50);
                }
                Thread.Sleep(100);
            }
        }

        public static void SetWait(bool wait)
        {
            UdpSend.wait = wait;
        }



        /// <summary>
        /// Completes a BeginReceiveFrom started by SendCallback. EndReceiveFrom writes the sender
        /// into rsocket.RemoteEP by ref, which is why NetSocket exposes it as a field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void EndReceiveFromCallback(IAsyncResult iar)
        {
            NetSocket rsocket = (NetSocket)iar.AsyncState;
            int result = rsocket.TheSocket.EndReceiveFrom(iar, ref rsocket.RemoteEP);
            //解析受到的数据。
        }
        /// <summary>
        /// Starts an asynchronous receive from any sender into a new 1024-byte buffer, with the
        /// NetSocket as the state handed to EndReceiveFromCallback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SendCallback(IAsyncResult iar)
        {
            NetSocket ssocket = (NetSocket)iar.AsyncState;
            byte[] sendBuf = new byte[1024];
            IPEndPoint ip = new IPEndPoint(IPAddress.Any, 0);
            EndPoint point = (EndPoint)(ip);
            ssocket.TheSocket.BeginReceiveFrom(sendBuf, 0,
                sendBuf.Length, SocketFlags.None,
                ref point, EndReceiveFromCallback, ssocket);
        }
        /// <summary>
        /// Updates only keys already listed, and does so without taking lockObj_IsConnectSuccess.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetOnlineState(string key)
        {
            if (OnlineTestList.ContainsKey(key))
                OnlineTestList[key] = true;
        }
        /// <summary>
        /// The first call finds SendThd null; the NullReferenceException is swallowed and a task is
        /// created. Later calls return while the loop is still Running and start a new task once it
        /// has finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendThreadStart()
        {
            try
            {
                if (SendThd.Status == TaskStatus.Running)
                {
                    LogHelper.Write("SendThreadAlreadyRunning", LogType.DEBUG);
                    return;
                }
            }
            catch { }

            // Set before starting so the new loop's condition holds even after SendThreadClose.
            isAppRunning = true;
            SendThd = new Task(new Action(Send));
            SendThd.Start();

            LogHelper.Write("SendThreadStart", LogType.DEBUG);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendThreadClose()
        {
            // Only clears the flag; the loop notices it after finishing its current pass, and
            // nothing here waits for that.
            isAppRunning = false;
            LogHelper.Write("SendThreadClosed", LogType.DEBUG);
        }
        static int newLocalPortNo = 13541;

        /// <summary>
        /// Expects key as "ip:port" with an IP literal; no colon, a non-numeric port or a host name
        /// makes the indexing, Int32.Parse or IPAddress.Parse throw, which is logged, reported
        /// through DevOffLine and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ConnectUDP(string key)
        {
            lock (lockObj_IsConnectSuccess)
            if (!UdpSocketList.ContainsKey(key))
            {
                try
                {
                    string[] ips = key.Split(':');
                    NetSocket socket = new NetSocket();
                    socket.ConType = ConnectionType.UDP_Client;
                    socket.RemoteHost = ips[0];
                    socket.RemotePort = Int32.Parse(ips[1]);
                    socket.LocalEP = new IPEndPoint(IPAddress.Any, 0);
                    socket.RemoteEP = new IPEndPoint(IPAddress.Parse(socket.RemoteHost), socket.RemotePort);

                    socket.TheSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    // Binding to Any:0 lets the operating system choose the local port.
                    socket.TheSocket.Bind(socket.LocalEP);
                    socket.TheSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    socket.TheSocket.EnableBroadcast = true;

                    UdpSocketList.Add(key, socket);
                    // The shared session table is created on first use; an existing entry for the
                    // key keeps its earlier socket.
                    if (AppEnvironment.Instance.UdpClientSessions == null)
                        AppEnvironment.Instance.UdpClientSessions = new Dictionary<string, NetSocket>();
                    if (!AppEnvironment.Instance.UdpClientSessions.ContainsKey(key))
                        AppEnvironment.Instance.UdpClientSessions.Add(key, socket);



                    if (!OnlineTestList.ContainsKey(key))
                        OnlineTestList.Add(key, false);
                    return true;
                }
                catch (Exception ex)
                {
                    LogHelper.Write(key + ":连接出错:" + ex.ToString(), LogType.ERROR);
                    if (DevOffLine != null)
                    {
                        DevOffLine(key);
                    }
                    return false;
                }
            }

            // Also returned for a key that already has a socket, so false does not always mean
            // failure.
            return false;
        }
        /// <summary>
        /// Only lists the "ip:port" key in OnlineTestList as offline; no socket is created, so the
        /// send loop has nothing to send for it, and the result is always true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ConnectUDP(string ipAddress, int portNo)
        {
            string key = ipAddress + ":" + portNo;

            lock (lockObj_IsConnectSuccess)
            if (!OnlineTestList.ContainsKey(key))
                OnlineTestList.Add(key, false);
            return true;
        }
        /// <summary>
        /// Marks the socket closed and removes the key from UdpSocketList and OnlineTestList; the
        /// Socket itself is not closed here and AppEnvironment's entry stays. A send pass already
        /// under way may still visit it, but its retry loop stops at the OnlineTestList check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseUDP(string key)
        {
            lock (lockObj_IsConnectSuccess)
            if (UdpSocketList.ContainsKey(key))
            {
                NetSocket val;
                if (UdpSocketList.TryGetValue(key, out val) && val != null)
                {
                    val.ConType = ConnectionType.SocketClosed;
                }
                UdpSocketList.Remove(key);
                if (OnlineTestList.ContainsKey(key))
                {
                    OnlineTestList.Remove(key);
                }
                LogHelper.Write(key + ":已关闭！", LogType.DEBUG);
            }


        }

    }
}
