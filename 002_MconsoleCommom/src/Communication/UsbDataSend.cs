/*
 * Runs a background loop that takes queued frames for each device and starts a reply-waiting task
 * for every frame it takes, and files incoming USB reports into per-key queues for those tasks.
 * Each pass of Send locks DevFrameList and takes up to 300 frames per device queue. For a device
 * marked offline whose queue is empty, it queues an online-command frame. For each frame taken, it
 * marks the destination in OnlineTestList and calls AddProcessDataThread with a key built from the
 * frame id. usb_OnDataRecieved adds reports to ReceiveDataList, and each waiting task polls its
 * key there, updates GlobalShare.AutoReadDev from error frames, then moves one report to
 * GlobalShare.PositionOpertor. isAppRunning stops the loop and its tasks, and the type given to
 * CloseUSB decides whether the disconnect is logged.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Mconsole.Commom.Models;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DevOperate;
using System.Runtime.InteropServices;
using DevOperate.Models;
using Prism.Events;
using AppHelper;

namespace Mconsole.Commom.Communication
{
    public class UsbDataSend
    {
        private static readonly int[] USB_VENDOR_ID = { 10473, 10473 };
        private static readonly int[] USB_PRODUCT_ID = { 650, 652 };
        /// <summary>
        /// Disposed and set to null both when the send loop exits and in the device-removed
        /// handler, so either path may already have cleared it; both use the null-conditional form
        /// for that reason.
        /// </summary>
        public static UsbHidPort UsbPort;

        private static bool _usbConnected = false;
        /// <summary>
        /// The initializer creates an unstarted thread; SendThreadStart replaces it with a new one
        /// before starting, because a .NET Thread object cannot be started twice.
        /// </summary>
        public static Thread SendThd = new Thread(Send);
        /// <summary>
        /// Used as a set of frame keys whose reply-waiting task is in flight: stored values are
        /// null, and TryAdd failing on a present key is what prevents a second task for the same
        /// key.
        /// </summary>
        public static ConcurrentDictionary<string, Task> ditProcessTask = new ConcurrentDictionary<string, Task>();

        public delegate void IdleEventHandler(object sender, EventArgs args);
        public static event IdleEventHandler IdleEvent;

        public delegate void OffLine(object sender, EventArgs args);
        /// <summary>
        /// Raised by the device-removed handler with a null sender and null arguments, after the
        /// port is released and before pending frames are cleared.
        /// </summary>
        public static event OffLine DevOffLine;

        public delegate void Reconnect(object sender, EventArgs args);
        public static event Reconnect DevReconnect;

        public delegate void ModAddrEvents(object sender, EventArgs args);
        public static event ModAddrEvents ModAddr;
        /// <summary>
        /// 集合帧列表(key是FrameFrom+FrameSub+FrameCDID)
        /// </summary>
        public static ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> DevFrameList
        {
            get { return _DevFrameList; }
            set { _DevFrameList = value; }
        }
        private static ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> _DevFrameList = new ConcurrentDictionary<string, ConcurrentQueue<DataFrame>>();
        /// <summary>
        /// 命令集合(value=[isOnline,SendCMDData])
        /// key(devicekey)
        /// </summary>
        public static Dictionary<string, bool> OnlineTestList = new Dictionary<string, bool>();
        /// <summary>
        /// Per-key queues of raw input reports, filled by the data-received handler and consumed
        /// one report at a time by the tasks started in AddProcessDataThread.
        /// </summary>
        public static Dictionary<string, Queue<byte[]>> ReceiveDataList = new Dictionary<string, Queue<byte[]>>();
        private static long received_count = 0;
        private static byte[] buffer = new byte[4096];
        private static bool wait = false;
        private static ManualResetEvent sendSuspend = new ManualResetEvent(false);
        private static ManualResetEvent receiveSuspend = new ManualResetEvent(false);
        private static int timeout = 1000;
        private static bool _resucc = false;
        private static byte[] write = null;
        private static String sendKey = "";
        private static int _timeOutNum = 5;
        private static bool waitOne = false;
        public static int waitPresetCount = 0;
        public static bool waitPresetFlag = false;
        public static int waitBuildFrameCount = 0;
        public static bool waitBuildFrameFlag = false;
        /// <summary>
        /// Shared stop flag: the send loop tests it on each pass and every waiting task tests it on
        /// each retry; SendThreadClose clears it.
        /// </summary>
        public static bool isAppRunning = true;
        private static bool isTesting = false; //启动计时
        /// <summary>
        /// Read by the send loop when it exits; it stays Error unless CloseUSB is called with
        /// another type, and Error is the only value that writes a disconnect log entry.
        /// </summary>
        private static Enum_ConnCloseType _closeType = Enum_ConnCloseType.Error;
        private static bool _tempTest;
        private static int _tempNum;
        /// <summary>   
        /// 字节数组转十六进制字符串   
        /// </summary>  
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ToHexString(byte[] bytes)
        {
            // Two output characters per byte, so an empty array yields an empty string.
            char[] temp = new char[bytes.Length * 2];

            for (int i = 0; i < bytes.Length; i++)
            {
                byte b = ((byte)bytes[i]);
                // High nibble, then low nibble, in uppercase: for 0x3C, 0x3C/16 = 3 gives '3' and
                // 0x3C%16 = 12 gives 12-10+'A' = 'C', so the pair is "3C".
                temp[i * 2] = (char)(b / 16 > 9 ? b / 16 - 10 + 'A' : b / 16 + '0');
                temp[i * 2 + 1] = (char)(b % 16 > 9 ? b % 16 - 10 + 'A' : b % 16 + '0');
            }

            return new string(temp);

        }

        /// <summary>
        /// 主发送线程
        /// </summary>
        static void Send()
        {
            // Each pass visits every device queue once; the loop ends when isAppRunning is
            // cleared, when USBConect returns false, or on any exception.
            while (isAppRunning)
            {
                try
                {
                    // USBConect returns true unconditionally, so only the flag or an exception
                    // ends this loop.
                    if (USBConect())
                    {
                        #region 限定300个数据帧一次，确保心跳包的发送
                        // Held for the whole pass so usb_OnDeviceRemoved cannot clear the
                        // dictionary midway; ToList works on a snapshot of the entries, so keys
                        // added during the pass are reached on the next one.
                        lock (DevFrameList)
                        {
                            foreach (var item in DevFrameList.ToList())
                            {
                                // The 300-attempt cap bounds the time spent on one device per
                                // pass, so the other queues are reached in turn; each attempt that
                                // finds a frame also blocks in AddProcessDataThread for up to 4
                                // seconds.
                                for (int i = 0; i < 300; i++)
                                {
                                    bool hasFrame = item.Value.TryDequeue(out DataFrame frame);
                                    if (!hasFrame)
                                    {
                                        // A failed TryDequeue with Count 0 means the queue is
                                        // empty; if the shared device table marks that device
                                        // offline, an online-command frame built from its record
                                        // is queued.
                                        if (item.Value.Count == 0)
                                        {
                                            //有连接但是数据为0的
                                            if (Model_GlobalShare.DeviceDB.TryGetValue(item.Key, out Model_Device dev))
                                            {
                                                if (dev.OnLine == false)
                                                {
                                                    string has = "Send";
                                                    ConcurrentQueue<DataFrame> list;
                                                    DevFrameList.TryGetValue(item.Key, out list);
                                                    // TryGetValue normally returns the queue being
                                                    // iterated; a new queue is created only if the key
                                                    // was removed meanwhile, and the indexer assignment
                                                    // below stores whichever queue was used.
                                                    if (list == null)
                                                    {
                                                        list = new ConcurrentQueue<DataFrame>();
                                                    }

                                                    // FrameCdid is "Send-" plus a time stamp, and it
                                                    // later becomes the AddProcessDataThread key; a null
                                                    // FrameFrom, FrameSub or MainType falls back to "0",
                                                    // and the others are lower-cased.
                                                    DataFrame dataFrame = new DataFrame()
                                                    {
                                                        Command = Model_GlobalShare.OnlineCmd,
                                                        DevAddrFrom = dev.CardId.ToLower(),
                                                        CmdString = $"{Model_GlobalShare.OnlineCmd}",
                                                        DevAddrTo = Scd.MainCardId,
                                                        DevTypeFrom = (int)Model_GlobalShare.CurDevType,
                                                        DevTypeTo = 0xFF,
                                                        FrameCdid = $"{has}-{Common_Time.GetTimeStamp()}",
                                                        FrameFrom = dev.FrameFrom == null ? "0" : dev.FrameFrom.ToLower(),
                                                        FrameSub = dev.FrameSub == null ? "0" : dev.FrameSub.ToLower(),
                                                        MainType = dev.MainType == null ? "0" : dev.MainType.ToLower()
                                                    };
                                                    // Because the for loop continues, the next attempt
                                                    // can dequeue this frame in the same pass, and it is
                                                    // then handled like any other frame.
                                                    list.Enqueue(dataFrame);
                                                    DevFrameList[item.Key] = list;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The destination address keys OnlineTestList: the first
                                        // time an address is seen it is added, and later frames
                                        // reset its value to true.
                                        string key = frame.DevAddrTo;
                                        if (OnlineTestList.Keys.Contains(key))
                                        {
                                            OnlineTestList[key] = true;
                                        }
                                        else
                                        {
                                            lock (OnlineTestList)
                                            {
                                                OnlineTestList.Add(key, true);
                                            }
                                        }
                                        // The task key is FrameCdid, with "_" and Auth appended
                                        // when Auth is non-empty; a frame whose key is already
                                        // waiting is skipped by AddProcessDataThread.
                                        if (!String.IsNullOrEmpty(frame.Auth))
                                            AddProcessDataThread($"{frame.FrameCdid}_{frame.Auth}");
                                        else
                                            AddProcessDataThread($"{frame.FrameCdid}");

                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        //关闭线程
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the whole loop, not just the current pass, so control
                    // goes on to release the port below.
                    Debug.WriteLine(ex.Message);
                    break;
                }
            }
            // Runs however the loop ended, so the port is released before the log decision.
            UsbPort?.Dispose();
            UsbPort = null;
            // Only an Error close type is logged; the log write runs on a separate task, so the
            // exiting thread does not wait for file IO.
            if (_closeType == Enum_ConnCloseType.Error)
            {
                Task.Factory.StartNew(() =>
                {
                    var log = new Common_LogService();
                    log.SystemLog(
                        new DataErrorLog { Time = DateTime.Now, CommFrame = $"USB连接已断开，此处不重新连接！" },
                        $"\\USBConnErrLog_{DateTime.Now.ToString("yyyy-MM-dd")}.txt");
                });
            }
        }

        /// <summary>
        /// 启动发送线程
        /// </summary>
        public static void SendThreadStart()
        {
            SendThd = new Thread(Send);

            SendThd.Start();
        }

        public static void SendThreadClose()
        {
            // Clearing the key set lets the same frame keys start new tasks; tasks already running
            // continue until they see the cleared flag on their next retry.
            UsbDataSend.ditProcessTask.Clear();
            UsbDataSend.isAppRunning = false;
        }


        /// <summary>
        /// Uses the indexer, so it adds or overwrites the key; the 500 ms sleep blocks the calling
        /// thread after the lock is released.
        /// </summary>
        public static void SetOnlineState(string key)
        {
            lock (OnlineTestList)
            {
                OnlineTestList[key] = true;
            }
            Thread.Sleep(500);
        }

        /// <summary>
        /// USB连接
        /// </summary>
        public static bool USBConect()
        {
            return true;
        }

        /// <summary>
        /// 关闭USB
        /// </summary>
        /// <param name="type">关闭USB</param>
        public static void CloseUSB(Enum_ConnCloseType type = Enum_ConnCloseType.Error)
        {
            // Only records why the connection is closing; the send loop reads the type when it
            // exits, and USBConect does not read the connected flag set here.
            _closeType = type;
            _usbConnected = false;
        }

        /// <summary>
        /// USB掉线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void usb_OnDeviceRemoved(object sender, EventArgs e)
        {
            // Releases the port, marks the close as an error, and notifies subscribers. It then
            // drops all queued frames under the lock the send loop holds for a whole pass, so the
            // clearing waits for any pass in progress.
            UsbPort?.Dispose();
            UsbPort = null;
            CloseUSB();
            DevOffLine?.Invoke(null, null);
            lock (DevFrameList)
            {
                DevFrameList.Clear();
            }
        }


        /// <summary>
        /// USB返回数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void usb_OnDataRecieved(object sender, DataRecievedEventArgs args)
        {
            lock (ReceiveDataList)
            {
                // The key is the decimal string of the sum of the two address bytes, since byte +
                // byte is an int: bytes 0x01 and 0x02 give "3", and so do 0x00 and 0x03.
                var key = (args.data[(int)enum_DataArrayPosition.CommFromDevAddr] + args.data[(int)enum_DataArrayPosition.CommFromDevAddr + 1]).ToString();

                // Reports with the same key accumulate in arrival order in one queue; a new key
                // gets a new queue holding this report.
                if (ReceiveDataList.Keys.Contains(key))
                {
                    ReceiveDataList[key].Enqueue(args.data);
                }
                else
                {
                    Queue<byte[]> queue = new Queue<byte[]>();
                    queue.Enqueue(args.data);
                    ReceiveDataList.Add(key, queue);
                }
            }
        }

        public static void SetWait(bool wait)
        {
            UsbDataSend.wait = wait;
        }

        /// <summary>
        /// 线程开启与否
        /// </summary>
        /// <param name="guid"></param>
        public static void AddProcessDataThread(string guid)
        {
            // TryAdd fails when the key is already in flight, so duplicate calls return without
            // starting a task.
            bool result = ditProcessTask.TryAdd(guid, null);
            if (!result) return;
            else
            {
                Task task = new Task(new Action(() =>
                {
                    try
                    {
                        byte[] data = null;
                        #region 状态判断
                        int overtimeNum = 0;
                        int reTry = 0;
                        // Polls every 100 ms, and reTry reaching 25 ends the wait after about 2.5
                        // seconds. A continue still passes through the sleep and the count, since
                        // the loop condition is constant.
                        do
                        {
                            if (!isAppRunning)
                            {
                                break;
                            }
                            Thread.Sleep(100);
                            reTry++;
                            if (reTry >= 25)
                            {
                                Debug.WriteLine($"发送单帧命令时等待超时ucGuid={guid}，timeout={timeout}"); break;//timeout
                            }
                            if (overtimeNum == 3)
                            {
                                Debug.WriteLine($"通讯错误,超时达到3次,ucGuid={guid}");
                                break;
                            }

                            try
                            {
                                // The report waiting for this key is looked at here; it is taken
                                // off its queue after the wait.
                                lock (ReceiveDataList)
                                {
                                    // A missing key or an empty queue sends control back to the
                                    // sleep at the top of the loop.
                                    if (!ReceiveDataList.TryGetValue(guid, out var waiting) || waiting.Count == 0) continue;
                                    data = waiting.Peek();
                                }
                                var isAutoRead = GlobalShare.AutoReadDev;
                                // Parsed outside the lock, so the data-received handler can file
                                // further reports meanwhile.
                                var frame = DevCommandManager.AnalysisFrame(data);

                                //获取成功，复位状态量
                                overtimeNum = 0;

                                #region 状态处理
                                // Only an error frame ends the wait early. Its command-data byte
                                // decides AutoReadDev: NotHandle sets it true, IsHandle sets it
                                // false, and any other value keeps the value read before parsing.
                                // A non-error report stays at the head of its queue and is peeked
                                // again until the retry limit.
                                if (frame.Frame.UsbCommData.IsErrorDataFrame())
                                {
                                    //未操作
                                    if (frame.Frame.UsbCommData[(int)enum_BuildFrame.CommandDataEnum_Index] == (int)enum_BuildFrame.NotHandle)
                                    {
                                        isAutoRead = true;
                                    }
                                    //操作 
                                    else if (frame.Frame.UsbCommData[(int)enum_BuildFrame.CommandDataEnum_Index] == (int)enum_BuildFrame.IsHandle)
                                    {
                                        isAutoRead = false;
                                    }

                                    GlobalShare.AutoReadDev = isAutoRead;
                                    overtimeNum = 3;
                                    break;
                                }
                                #endregion
                                Thread.Sleep(10);
                            }
                            catch (Exception ex)
                            {
                                // A parse or lookup failure ends the wait but still falls through
                                // to the dequeue below.
                                Debug.WriteLine(ex.ToString());
                                break;
                            }

                        }
                        while (true);
                        #endregion

                        // However the wait ended, one report, if any, is removed from this key's
                        // queue and handed to GlobalShare.PositionOpertor; this step locks the
                        // queue itself rather than ReceiveDataList.
                        if (ReceiveDataList.ContainsKey(guid))
                        {
                            Queue<byte[]> dataQueue = ReceiveDataList[guid];
                            if (dataQueue.Count > 0)
                            {
                                lock (dataQueue)
                                {
                                    data = dataQueue.Dequeue();
                                }
                                GlobalShare.PositionOpertor.Enqueue(data);
                            }
                        }

                        // Frees the key for later calls; an exception thrown before this line
                        // leaves the key in place, so later calls with that key return at once.
                        ditProcessTask.TryRemove(guid, out Task removed);
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.ToString());
                    }
                }));
                task.Start();
                // The caller, including the send thread, blocks for up to 4 seconds; a task still
                // running after that continues on its own, though the retry limit normally ends it
                // sooner.
                task.Wait(4000);
            }
        }
    }
}
