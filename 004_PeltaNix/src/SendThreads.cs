/*
 * Sends queued DataFrames to their device links, with one background task per connection key.
 * ConnAdd registers an IConnect under its key and starts DataSendings(key). That loop runs while
 * Enable is true and the key remains in ConnList, taking one frame at a time from the key's queue
 * in the shared DevFrameList. Each frame goes through SendMethod with retries, and
 * SendDataResult_Event is raised only on failure. Removing a key's connection or its queue is what
 * ends that key's task.
 */
using DevOperate;
using PeltaNix.Helper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PeltaNix
{
    /// <summary>
    /// 发送数据
    /// 创建多设备连接
    /// </summary>
    public class SendThreads
    {
        #region 变量
        public event Action<string, bool> SendDataResult_Event;

        public ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> DevFrameList;

        /// <summary>
        /// 连接列表
        /// </summary>
        public ConcurrentDictionary<string, IConnect> ConnList { get; set; } = new ConcurrentDictionary<string, IConnect>();

        /// <summary>
        /// 线程关闭状态
        /// </summary>
        public bool Enable { get; set; } = true;

        /// <summary>
        /// 关闭连接状态
        /// </summary>
        private bool IsClose = true;

        /// <summary>
        /// 取消令牌
        /// </summary>
        public ConcurrentDictionary<string, CancellationTokenSource> CtsList { get; set; } = new ConcurrentDictionary<string, CancellationTokenSource>();
        #endregion


        public SendThreads(ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> data)
        {
            DevFrameList = data;
        }

        #region 连接
        /// <summary>
        /// 添加连接设备
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public void ConnAdd(string key, ConnHelper data)
        {
            // TryAdd keeps the first connection registered for a repeated key. The task below
            // starts regardless and uses whichever connection is registered.
            ConnList.TryAdd(key, data);
            CtsList.TryAdd(key, new CancellationTokenSource());
            //数据发送线程
            Task sends = Task.Run(() => DataSendings(key));
        }
        /// <summary>
        /// 移除连接：关闭连接，移除连接队列
        /// </summary>
        /// <param name="key"></param>
        public void RemoveConn(string key)
        {
            //数据关闭路线
            if (ConnList.ContainsKey(key))
            {
                // The link is closed before it is removed; after removal, the key's send task
                // exits at its next loop check.
                ConnList[key].CloseConn();
                IConnect connHelper;
                ConnList.TryRemove(key, out connHelper);
            }
        }

        /// <summary>
        /// 移除所有连接
        /// </summary>
        public void RemoveALLConn()
        {
            foreach (var item in ConnList)
            {
                // Every link is closed before the list is cleared, and each send task then ends
                // because its key has gone from ConnList.
                item.Value.CloseConn();
            }
            ConnList.Clear();
        }
        #endregion MyRegion




        /// <summary>
        /// 数据发送线程，轮询遍历帧队列字典，如果ConnList包含指定Key且连接状态正常，则从队列取出数据发送，
        /// 如果队列中没有数据则线程挂起指定时间
        /// </summary>
        public void DataSending()
        {
            while (Enable)
            {
                try
                {
                    //帧队列遍历
                    foreach (var item in DevFrameList)
                    {
                        //判断帧队列中是否有数据
                        if (item.Value.Count > 0)
                        {
                            //连接是否包含该Key
                            if (ConnList.ContainsKey(item.Key)
                                //连接状态是否正常
                                && ConnList[item.Key].GetConnStatus()
                                )
                            {
                                DataFrame data = null;
                                item.Value.TryDequeue(out data);

                                bool result = SendMethod(1, ConnList[item.Key], data, item.Key);
                            }
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(2);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("发送异常：" + ex.ToString());
                }
            }

        }




        /// <summary>
        /// 发送数据线程,根据Key值进行发送，指定key
        /// </summary>
        public  void DataSendings(string key)
        {
            // Both conditions are re-read on every pass, so StopThread or RemoveConn ends the loop
            // without any cancellation token.
            while (Enable&& ConnList.ContainsKey(key))
            {
                try
                {
                    if (DevFrameList.ContainsKey(key))
                    {
                        // While the link reports not connected, frames stay queued and the loop
                        // repeats at once, without the 2 ms pause.
                        ConcurrentQueue<DataFrame> queueData = DevFrameList[key];
                        //判断帧队列中是否有数据
                        if (queueData.Count > 0)
                        {
                            //连接状态是否正常
                            if (ConnList[key].GetConnStatus() == true
                                )
                            {
                                DataFrame data = null;
                                queueData.TryDequeue(out data);
                                // Retries happen inside SendMethod. A success raises no event, so
                                // subscribers only see failures.
                                bool result = SendMethod(1, ConnList[key], data, key);
                                if (!result)
                                {
                                    SendDataResult_Event?.Invoke(key, result);
                                }
                            }
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(2);
                        }
                    }
                    else
                    {
                        //不存在指定分组
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is written to the console and the loop continues. A frame
                    // already dequeued is not put back.
                    Console.WriteLine("发送异常：" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Retries by recursion: starting at count 1, it calls DataSending for counts 1 through 5,
        /// so a frame gets at most five attempts. For example, four failures followed by a success
        /// return true, and five failures return false. Each serial, TCP or UDP attempt can wait up
        /// to 3 s, so one failing frame can hold up the key's queue for about 15 s.
        /// </summary>
        bool SendMethod(int count ,IConnect connect, DataFrame data, string key)
        {
            if (count <= 5)
            {
                bool result = connect.DataSending(data);
                if (!result)
                {
                    count++;
                    return SendMethod(count, connect, data, key);
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
