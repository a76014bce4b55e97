/*
 * Owns the two shared keyed dictionaries for a set of device links: outgoing DataFrame queues
 * consumed by SendThreads, and incoming byte-array queues drained by ReceiveThread. StartThread
 * must run first, because it creates the dictionaries, the SendThreads and ReceiveThread objects
 * that most methods dereference, and the single receive task. SendFrameListAdd(key, conn)
 * registers a link: it creates both queues for the key and starts that key's send task. Frames are
 * then queued with SendFrameAdd. Received data and send failures reach callers through the two
 * events.
 */
using DevOperate;
using PeltaNix.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PeltaNix
{
    /// <summary>
    /// 通信连接链路管理
    /// </summary>
    public class ConnManage
    {
        public SendThreads Sends { get; set; }

        private ReceiveThread Received { get; set; }

        /// <summary>
        /// The same instance is handed to SendThreads, so frames queued here are what the per-key
        /// send task dequeues.
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> SendFrameList { get; set; } 

        /// <summary>
        /// The same instance is handed to ReceiveThread. A ConnHelper must be constructed with this
        /// dictionary for its frames to reach the receive handlers.
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentQueue<byte[]>> ReceivedFrameList { get; set; } 

        private Task SendTask { get; set; } 

        private Task ReceivedTask { get; set; } 

        public ConnManage()
        { }

        /// <summary>
        /// 获取发送的数据帧队列
        /// </summary>
        /// <returns></returns>
        public ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> GetSendFramObj()
        {
            return SendFrameList;
        }
        /// <summary>
        /// 获取接收的数据帧队列
        /// </summary>
        /// <returns></returns>
        public ConcurrentDictionary<string, ConcurrentQueue<byte[]>> GetReceivedFramObj()
        {
            return ReceivedFrameList;
        }

        /// <summary>
        /// 开启子线程发送、接收数据
        /// </summary>
        public void StartThread()
        {
            // Dictionaries set by a caller or by an earlier StartThread are kept, so queues
            // survive StopThread followed by StartThread.
            this.SendFrameList = this.SendFrameList ?? new ConcurrentDictionary<string, ConcurrentQueue<DataFrame>>();
            this.ReceivedFrameList = this.ReceivedFrameList ?? new ConcurrentDictionary<string, ConcurrentQueue<byte[]>>();

            // Existing thread objects are reused with their subscribed handlers and registered
            // connections; only Enable is switched back on.
            this.Sends = this.Sends ?? new SendThreads(SendFrameList);
            this.Sends.Enable = true;
            this.Received = this.Received ?? new ReceiveThread(ReceivedFrameList);
            this.Received.Enable = true;

            //数据接收处理线程
            ReceivedTask = new Task(Received.ReceiveData);
            // A new receive task starts on every call, so StopThread or CloseThread should come
            // first to keep a single loop draining the queues.
            ReceivedTask.Start();
        }

        /// <summary>
        /// 添加数据接收上层处理方法
        /// </summary>
        /// <param name="action"></param>
        public void AddDataReceiveProEvent(Action<string, byte[]> action)
        {
            // The handlers live on the ReceiveThread object, so this must follow StartThread. They
            // run on the receive task with the key and the frame bytes.
            Received.DataProcessing_Event += action;
        }

        public void RemoveDataEvent(Action<string, byte[]> action)
        {
            Received.DataProcessing_Event -= action;
        }

        /// <summary>
        /// 添加发送数据结果对应处理方法
        /// </summary>
        /// <param name="action"></param>
        public void AddSendDataResultEvent(Action<string, bool> action)
        {
            // Raised only for a frame that still fails after all retries, on that key's send task.
            Sends.SendDataResult_Event += action;
        }

        public void RemoveSendDataResultEvent(Action<string, bool> action)
        {
            Sends.SendDataResult_Event -= action;
        }

        /// <summary>
        /// Returns null for an unknown key. Sends is null until StartThread runs, so calling this
        /// earlier throws.
        /// </summary>
        public ConnInfoModel GetConnInfoForKey(string key)
        {
            if (Sends.ConnList.ContainsKey(key))
            {
                return Sends.ConnList[key].GetConnInfo();
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 停止线程
        /// </summary>
        public void StopThread()
        {
            // Only clears the flags. The receive loop and each send task exit at their next loop
            // check, while connections stay open and registered.
            this.Sends.Enable = false;
            this.Received.Enable = false;
        }

        /// <summary>
        ///关闭线程
        /// </summary>
        public void CloseThread()
        {
            // Sends being null means StartThread never ran, so there is nothing to close.
            if (Sends != null)
            {
                this.Sends.Enable = false;
                this.Received.Enable = false;
                // The receive loop ends within one pass; waiting for it keeps a StartThread right
                // after from running a second loop beside it.
                ReceivedTask?.Wait(1000);
                SendFrameList.Clear();
                ReceivedFrameList.Clear();
                RemoveALLConn();
            }
        }
        /// <summary>
        /// 获取线程运行状态
        /// </summary>
        /// <returns></returns>
        public bool GetThreadState()
        {
            // Sending runs in one task per connection (SendThreads.ConnAdd), enabled by Sends.Enable.
            if ((this.ReceivedTask?.Status == TaskStatus.Running
                && Sends?.Enable == true))
            {
                return true;
            }
            else
                return false;
        }


        #region 连接
        /// <summary>
        /// 添加发送连接
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        private void AddConnect(string key, ConnHelper data)
        {
            Sends.ConnAdd(key, data);
        }
        /// <summary>
        /// 移除发送连接
        /// </summary>
        /// <param name="key"></param>
        public void RemoveConn(String key)
        {
            // Closes and unregisters the link first, then drops both of its queues. The key's send
            // task ends once it no longer finds the key in ConnList.
            Sends.RemoveConn(key);
            RemoveDivice(key);
        }
        /// <summary>
        /// 移除所有发送连接
        /// </summary>
        public void RemoveALLConn()
        {
            // Closes every link and empties both dictionaries, so each per-key send task ends at
            // its next check.
            Sends.RemoveALLConn();
            SendFrameList.Clear();
            ReceivedFrameList.Clear();
        }

        #endregion

        #region 数据

        /// <summary>
        /// 添加数据发送、接收缓存字典列表
        /// </summary>
        /// <param name="key"></param>
        public void SendFrameListAdd(string key)
        {
            // TryAdd leaves an existing key's queues, and anything pending in them, untouched.
            SendFrameList.TryAdd(key, new ConcurrentQueue<DataFrame>());
            ReceivedFrameList.TryAdd(key, new ConcurrentQueue<byte[]>());
        }

        /// <summary>
        /// 之前没有连接，现在添加连接列表
        /// </summary>
        /// <param name="key"></param>
        /// <param name="conn"></param>
        public void SendFrameListAdd(string key, ConnHelper conn)
        {
            SendFrameList.TryAdd(key, new ConcurrentQueue<DataFrame>());
            ReceivedFrameList.TryAdd(key, new ConcurrentQueue<byte[]>());
            // Starts a send task for the key on each call, even when the key is already
            // registered.
            Sends.ConnAdd(key, conn);
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public void SendFrameAdd(string key, DataFrame data)
        {
            // Indexes the dictionary directly, so an unknown key throws KeyNotFoundException. The
            // list and queue overloads instead skip unknown keys without error.
            SendFrameList[key].Enqueue(data);
        }


        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public void SendFrameAdd(string key, List<DataFrame> data)
        {
            foreach (DataFrame item in data)
            {
                if (SendFrameList.ContainsKey(key))
                {
                    SendFrameList[key].Enqueue(item);
                }
            }
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public void SendFrameAdd(string key, Queue<DataFrame> data)
        {
            if (SendFrameList.ContainsKey(key))
            {
                // Drains the caller's Queue, leaving it empty. If the key is missing, the queue is
                // left unchanged.
                while (data.Count > 0)
                {
                    SendFrameList[key].Enqueue(data.Dequeue());
                }
            }
        }

        /// <summary>
        /// 移除连接链路
        /// </summary>
        /// <param name="key"></param>
        private void RemoveDivice(string key)
        {
            if (SendFrameList.ContainsKey(key))
            {
                ConcurrentQueue<DataFrame> MesageQueue;
                SendFrameList.TryRemove(key, out MesageQueue);
            }
            if (ReceivedFrameList.ContainsKey(key))
            {
                ConcurrentQueue<byte[]> FrameQueue;
                ReceivedFrameList.TryRemove(key, out FrameQueue);
            }
        }

        /// <summary>
        /// 情况所有数据
        /// </summary>
        public void ClearAll()
        {
            // Removes every key, not only the pending frames. Until SendFrameListAdd recreates a
            // key, ConnHelper.DataRecievedAdd finds no queue for it and its send task returns.
            SendFrameList.Clear();
            ReceivedFrameList.Clear();
        }
        #endregion
    }
}
