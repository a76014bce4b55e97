/*
 * Runs a single polling loop that passes each received frame, with its connection key, to the
 * DataProcessing_Event subscribers. ReceiveData runs until Enable is false and visits every key's
 * queue in turn. It takes at most one frame per key per pass, so a busy device does not hold up
 * the others.
 */
using DevOperate;
using PeltaNix.Helper;
using System;
using System.Collections.Concurrent;
using AppHelper;
using PeltaNix.Model;

namespace PeltaNix
{
    /// <summary>
    /// 接收数据处理线程，将接收到的数据交给上层处理
    /// </summary>
    public class ReceiveThread
    {
        #region 变量
        public event Action<string, byte[]> DataProcessing_Event;

        #endregion


        private ConcurrentDictionary<string, ConcurrentQueue<byte[]>> DataRecievedList;


        public bool Enable { get; set; } = true;


        public string Key { get; set; }

        public ReceiveThread(ConcurrentDictionary<string, ConcurrentQueue<byte[]>> data)
        {
            DataRecievedList = data;
        }

        public void ReceiveData()
        {
            while (Enable)
            {
                // With no device queues at all the loop would spin a core; wait as for an empty one.
                if (DataRecievedList.IsEmpty)
                    System.Threading.Thread.Sleep(2);
                //帧队列遍历
                foreach (var item in DataRecievedList)
                {
                    //判断帧队列中是否有数据
                    if (item.Value.Count > 0)
                    {
                        byte[] Data = null;
                        item.Value.TryDequeue(out Data);
                        DataProcessing_Event?.Invoke(item.Key, Data);
                    }
                    else
                    {
                        // Each empty queue adds 2 ms to a pass, so many idle keys slow delivery
                        // for a busy one.
                        System.Threading.Thread.Sleep(2);
                    }
                }
            }

        }


    }
}
