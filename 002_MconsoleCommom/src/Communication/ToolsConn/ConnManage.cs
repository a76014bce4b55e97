/*
 * Coordinates two polling loops that run as tasks: SendThreads takes DataFrame queues keyed by
 * device and sends each frame through the IConnect registered under the same key, then reports the
 * outcome through an event. ReceiveThread drains byte-array queues keyed by device and raises one
 * event per packet. Both loops run while their Enable flag is true and sleep between passes. The
 * loop objects exist only between StartThread and CloseThread, so connections and event handlers
 * added outside that window are ignored. CloseThread discards both loop objects, so they have to
 * be registered again after a restart.
 */
using DevOperate;
using Mconsole.Commom.Communication.ToolsConn.Interface;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication.ToolsConn
{
    /// <summary>
    /// SendFrameList and ReceivedFrameList are not created here. They must be assigned before
    /// StartThread, because each loop keeps the dictionary instance it was given at construction.
    /// </summary>
    public class ConnManage
    {
        /// <summary>
        /// On a new instance Sends is still null, so this call has no effect.
        /// </summary>
        public ConnManage()
        {
            RemoveALLConn();
        }
        /// <summary>
        /// Created by StartThread, kept across StopThread, and set to null by CloseThread.
        /// </summary>
        private SendThreads Sends { get; set; }//声明发送监听
        private ReceiveThread Received { get; set; }//声明接收监听
        /// <summary>
        /// 发送的所有数据，状态等参数
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> SendFrameList { get; set; }
        /// <summary>
        /// 接受的所有数据，状态等参数
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentQueue<byte[]>> ReceivedFrameList { get; set; }
        /// <summary>
        /// 发送数据的线程
        /// </summary>
        private Task SendTask { get; set; }
        /// <summary>
        /// 处理接受数据的线程
        /// </summary>
        private Task ReceivedTask { get; set; }
        #region 接口方法区
        /// <summary>
        /// 获取发送数据的对象
        /// </summary>
        /// <returns></returns>
        public ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> GetSendFramObj()
        {
            return SendFrameList;
        }
        /// <summary>
        /// 获取接受数据的对象
        /// </summary>
        /// <returns></returns>
        public ConcurrentDictionary<string, ConcurrentQueue<byte[]>> GetReceivedFramObj()
        {
            return ReceivedFrameList;
        }
        /// <summary>
        /// Calling StartThread after StopThread reuses the same loop objects, so their connections
        /// and handlers survive. A new task is created only when the previous one has finished.
        /// </summary>
        public void StartThread()
        {
            // Enable is set first so that a loop still running after a recent StopThread keeps
            // going. Its task is not yet finished, so no second task is started for the same
            // object.
            if (Sends != null)
                Sends.Enable = true;
            // A task that is still running, or one in any status other than Canceled or
            // RanToCompletion, is left as it is.
            if (SendTask == null || SendTask.Status == TaskStatus.Canceled || SendTask.Status == TaskStatus.RanToCompletion)
            {
                if (Sends == null)
                    Sends = new SendThreads(this.SendFrameList);
                Sends.Enable = true;
                SendTask = new Task(new Action(Sends.DataSending));
                SendTask.Start();
            }
            if (Received != null)
            {
                Received.Enable = true;
            }
            if (ReceivedTask == null || ReceivedTask.Status == TaskStatus.Canceled || ReceivedTask.Status == TaskStatus.RanToCompletion)
            {
                if (Received == null)
                    Received = new ReceiveThread(this.ReceivedFrameList);
                Received.Enable = true;
                ReceivedTask = new Task(new Action(Received.ReceiveData));
                ReceivedTask.Start();
            }
        }
        /// <summary>
        /// Handlers run on the receive loop's task thread. If the loop object does not exist yet,
        /// the handler is silently dropped.
        /// </summary>
        public void AddDataEvent(Action<string, byte[]> action)
        {
            if (Received != null && action != null)
            {
                Received.DataProcessing_Event += action;
            }
        }
        public void RemoveDataEvent(Action<string, byte[]> action)
        {
            if (Received != null && action != null)
            {
                Received.DataProcessing_Event -= action;
            }
        }
        public void AddSendDataResultEvent(Action<string, bool> action)
        {
            if (Sends != null && action != null)
            {
                Sends.SendDataResult_Event += action;
            }
        }
        public void RemoveSendDataResultEvent(Action<string, bool> action)
        {
            if (Sends != null && action != null)
            {
                Sends.SendDataResult_Event -= action;
            }
        }
        /// <summary>
        /// This only clears the flags. Each loop returns after its current pass, and connections,
        /// queues and handlers stay in place for a later StartThread.
        /// </summary>
        public void StopThread()
        {
            if (Sends != null)
                Sends.Enable = false;
            if (Received != null)
                Received.Enable = false;
        }
        /// <summary>
        /// Unlike StopThread, this also closes every connection and discards both loop objects
        /// along with their handlers.
        /// </summary>
        public void CloseThread()
        {
            if (Sends != null)
                Sends.Enable = false;
            if (Received != null)
                Received.Enable = false;
            // The short sleep gives each loop a chance to see Enable as false and finish, so its
            // task can be disposed. A task that has not finished is only dereferenced.
            Thread.Sleep(10);
            if (SendTask != null)
            {
                // DataSending returns once it sees Enable false, which may not have happened yet
                // at this point.
                if (SendTask.IsCompleted)
                    SendTask.Dispose();
                SendTask = null;
            }
            if (ReceivedTask != null)
            {
                if (ReceivedTask.IsCompleted)
                    ReceivedTask.Dispose();
                ReceivedTask = null;
            }
            // This must come before Sends is set to null, because RemoveALLConn reaches the
            // connections through Sends.
            RemoveALLConn();
            Sends = null;
            Received = null;
        }
        /// <summary>
        /// The result reflects the Enable flags, not whether a task is actually running. It is true
        /// if either loop is enabled.
        /// </summary>
        public bool GetThreadState()
        {
            if (Sends != null && Sends.Enable == true)
                return true;
            if (Received != null && Received.Enable == true)
                return true;
            return false;
        }
        #endregion
        #region 操作方法区
        /// <summary>
        /// 增加设备对象
        /// </summary>
        /// <param name="key">唯一性索引</param>
        /// <param name="data">增加对象</param>
        public void AddConnect(string key, ConnHelper data)
        {
            // The connection is registered only when the send loop exists. If StartThread has not
            // run yet, the call does nothing.
            if (Sends != null)
            {
                Sends.ConnAdd(key, data);
            }
        }
        /// <summary>
        /// 删除通讯
        /// </summary>
        /// <param name="key">要删除的Key</param>
        public void RemoveConn(string key)
        {
            if (Sends != null)
                Sends.RemoveConn(key);
        }
        public void RemoveALLConn()
        {
            if (Sends != null)
                Sends.RemoveALLConn();
        }
        /// <summary>
        /// 增加设备发送列表
        /// </summary>
        /// <param name="key">唯一识别的Key</param>
        public void SendFrameListAdd(string key)
        {
            // TryAdd keeps an existing queue, so frames already queued under key are not lost.
            SendFrameList.TryAdd(key, new System.Collections.Concurrent.ConcurrentQueue<DataFrame>());
        }
        /// <summary>
        /// 增加设备发送列表，并增加设备对象
        /// </summary>
        /// <param name="key">唯一识别的Key</param>
        /// <param name="conn">增加设备对象</param>
        public void SendFrameListAdd(string key, ConnHelper conn)
        {

            // The queue is keyed by conn._key but the connection by key. The send loop pairs a
            // queue with a connection only when the two keys are equal.
            SendFrameList.TryAdd(conn._key, new System.Collections.Concurrent.ConcurrentQueue<DataFrame>());
            AddConnect(key, conn);
        }
        /// <summary>
        /// 增加要发送的数据
        /// </summary>
        /// <param name="key">发送目标通讯唯一索引</param>
        /// <param name="data">发送的数据</param>
        public void SendFrameAdd(string key, DataFrame data)
        {
            // Throws KeyNotFoundException unless SendFrameListAdd has already created a queue for
            // key.
            SendFrameList[key].Enqueue(data);
        }
        /// <summary>
        /// 增加发送数据的列表
        /// </summary>
        /// <param name="key">发送通讯的Key</param>
        /// <param name="data">发送的列表</param>
        public void SendFrameListAdd(string key, List<DataFrame> data)
        {
            // Frames are enqueued in list order, one at a time, so frames from other producers may
            // fall between them.
            foreach (var frame in data)
                SendFrameList[key].Enqueue(frame);
        }
        /// <summary>
        /// 删除设备对象，删除设备发送接收队列
        /// </summary>
        /// <param name="key">删除的索引</param>
        public void RemoveDivice(string key)
        {
            // The connection is closed and unregistered first, then both queues are removed.
            // Frames still waiting in the send queue are discarded.
            RemoveConn(key);
            try
            {
                ConcurrentQueue<DataFrame> removedSendQueue;
                SendFrameList.TryRemove(key, out removedSendQueue);
                ConcurrentQueue<byte[]> removedReceivedQueue;
                ReceivedFrameList.TryRemove(key, out removedReceivedQueue);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 清除所有的设备列表
        /// </summary>
        public void ClearAll()
        {
            // The dictionaries are cleared in place. The loops hold these same instances, so they
            // find nothing to process on their next pass.
            SendFrameList.Clear();
            ReceivedFrameList.Clear();
            RemoveALLConn();
        }
        #endregion
    }

    /// <summary>
    /// 接收数据线程，可以扩展到监听多个通讯列表数据
    /// </summary>
    public class ReceiveThread
    {
        /// <summary>
        /// 注销的ID
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 线程开关
        /// </summary>
        public bool Enable { get; set; }
        /// <summary>
        /// 数据集合
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentQueue<byte[]>> DataRecievedList;
        /// <summary>
        /// 数据Event，返回参数1是返回的通讯，参数2返回的数据
        /// </summary>
        public event Action<string, byte[]> DataProcessing_Event;
        /// <summary>
        /// Keeps the caller's dictionary instance, so queues that other code adds later are picked
        /// up on the next pass.
        /// </summary>
        public ReceiveThread(ConcurrentDictionary<string, ConcurrentQueue<byte[]>> data)
        {
            DataRecievedList = data;
        }
        /// <summary>
        /// 这个方法会不断遍历出列表中的所有通讯的数据
        /// </summary>
        public void ReceiveData()
        {
            // Each pass visits every queue and empties it completely before sleeping, so a burst
            // of packets for one device is delivered in a single pass.
            byte[] myData;
            bool tryDequeue = false;
            while (Enable)
            {
                foreach (var kvData in DataRecievedList)
                {
                    var chData = kvData.Value;
                    // Handlers are invoked while this queue's lock is held, on the loop's task
                    // thread. A slow handler delays every later queue in the pass.
                    lock (chData)
                    {
                        tryDequeue = chData.TryDequeue(out myData);
                        while (tryDequeue)
                        {                           
                            // Handlers receive the dictionary key of the queue, so data from
                            // different devices arrives under its own first argument.
                            DataProcessing_Event?.Invoke(kvData.Key, myData);
                            tryDequeue = chData.TryDequeue(out myData);
                        }
                    }
                }
                // The 10 ms pause is the polling interval. Data that arrives during it is handled
                // on the next pass.
                Thread.Sleep(10);
            }
        }
    }
    /// <summary>
    /// 发送线程，统一管理所有通讯，根据发送的Key进行逐一发送每个队列的数据
    /// </summary>
    public class SendThreads
    {
        /// <summary>
        /// 数据发送的Event返回
        /// </summary>
        public event Action<string, bool> SendDataResult_Event;
        /// <summary>
        /// 要发送的数据
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> DevFrameList;
        /// <summary>
        /// ConnList is a plain Dictionary, so every access in this class goes through lock
        /// (ConnList).
        /// </summary>
        public SendThreads(ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> data)
        {
            DevFrameList = data;
            ConnList = new Dictionary<string, IConnect>();
        }
        /// <summary>
        /// 线程开关  true开启线程 false不开启线程
        /// </summary>
        public bool Enable { get; set; }
        /// <summary>
        /// 列表
        /// </summary>
        protected Dictionary<string, IConnect> ConnList { get; set; }
        /// <summary>
        /// 增加连接
        /// </summary>
        /// <param name="key">增加连接的索引</param>
        /// <param name="data">连接对象</param>
        public void ConnAdd(string key, ConnHelper data)
        {
            // Registering an existing key first closes the old connection and ignores any
            // exception from that, then replaces the entry.
            lock (ConnList)
            {
                if (ConnList.ContainsKey(key))
                {
                    try
                    {
                        ConnList[key].CloseConn();
                    }
                    catch (Exception ex)
                    {
                    }
                    ConnList[key] = data;
                }
                else
                {
                    ConnList.Add(key, data);
                }
            }
        }
        /// <summary>
        /// 删除连接
        /// </summary>
        /// <param name="key">只解除连接的索引</param>
        public void RemoveConn(string key)
        {
            lock (ConnList)
            {
                if (ConnList.ContainsKey(key))
                {
                    try
                    {
                        ConnList[key].CloseConn();
                    }
                    catch (Exception ex)
                    {
                    }
                    ConnList.Remove(key);
                }
            }
        }
        /// <summary>
        /// 删除所有的连接
        /// </summary>
        public void RemoveALLConn()
        {
            // Null entries are skipped. All entries, including null ones, are removed by Clear.
            lock (ConnList)
            {
                foreach (var conn in ConnList)
                {
                    if (conn.Value != null)
                    {
                        conn.Value.CloseConn();
                    }
                }
                ConnList.Clear();
            }
        }
        /// <summary>
        /// 这个通讯监听就是遍历所有的Conn列表去进行发送
        /// </summary>
        public void DataSending()
        {
            // Once Enable is false the method returns and the task completes, so StartThread
            // creates a new task to resume.
            while (Enable)
            {               
                    // Enable is checked again so a pass that starts right after StopThread does
                    // not send anything.
                    if (Enable && DevFrameList.Count != 0)
                    {
                        // count is the number of device queues at the start of the pass, not the
                        // number of frames.
                        var count = DevFrameList.Count;
                        foreach (var kv in DevFrameList)
                        {
                            IConnect devConn;
                            bool hasConn;
                            // The lock is held only for the lookup, so the send itself runs
                            // outside it, and the connection found is used even if it is removed
                            // during the send.
                            lock (ConnList)
                                hasConn = ConnList.TryGetValue(kv.Key, out devConn);
                            if (kv.Value.Count != 0 && hasConn)
                            {
                                DataFrame data = null;
                                            // At most one frame per device is sent on each pass,
                                            // because of the break after a send. For example, 3
                                            // queued frames for one device take three passes,
                                            // roughly 45 ms. If the connection entry is null, the
                                            // dequeued frame is dropped and the next one is tried.
                                            // A key with no connection keeps its frames queued.
                                            do
                                            {
                                                var TryDequeue = kv.Value.TryDequeue(out data);
                                                if (TryDequeue)
                                                {
                                                    try
                                                    {
                                                        // If sending throws, no result event is raised, the
                                                        // dequeued frame is lost, and the do-while moves on
                                                        // to the next frame in the same pass.
                                                        if (devConn != null)
                                                        {
                                                            var sendResult = SendMethod(count, devConn, data);
                                                            SendDataResult_Event?.Invoke(kv.Key, sendResult);
                                                            break;
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {

                                                    }

                                                }
                                            } while (!kv.Value.IsEmpty);                                
                            }
                        }               
                }
                // 15 ms between passes, which together with one frame per device per pass limits
                // each device's send rate.
                Thread.Sleep(15);
            }
        }
        /// <summary>
        /// 单个USB发送数据的方法
        /// </summary>
        /// <param name="count">当前发送数据总数</param>
        /// <param name="connect">总的通讯</param>
        /// <param name="data">打包好的数据</param>
        /// <returns></returns>
        private bool SendMethod(int count, IConnect connect, DataFrame data)
        {
            return connect.DataSending(data);
        }
    }
}
