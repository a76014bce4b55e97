/*
 * Holds process-wide static state for exchanging frames with devices identified by string keys. It
 * binds a dedicated thread to Send and exposes events that report idle, offline, reconnect and
 * module-address changes. It also keeps per-key outgoing DataFrame queues, per-key task slots, and
 * per-key flag and byte-array receive tables. Every member is static, so all callers in the
 * process share one set of queues, flags and one receive buffer.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using AppHelper;
using DevOperate;
using DevOperat;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication
{
    public class DataSend
    {
        /// <summary>
        /// Created during type initialization but not started; a Thread object can be started only
        /// once, so running Send again after it ends needs a new Thread.
        /// </summary>
        public static Thread SendThd = new Thread(Send);
        public delegate void IdleEventHandler(string key);
        public static event IdleEventHandler IdleEvent;
        public delegate void OffLine(string key);
        public static event OffLine DevOffLine;
        public delegate void Reconnect(string key);
        public static event Reconnect DevReconnect;
        public delegate void ModAddrEvents(DataModuleAddr data);
        public static event ModAddrEvents ModAddr;
        public static ConcurrentDictionary<string, Task> ditProcessTask = new ConcurrentDictionary<string, Task>();
        /// <summary>
        /// One FIFO queue per key; ConcurrentQueue lets several threads enqueue and dequeue without
        /// external locks.
        /// </summary>
        public static ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> DevFrameList = new ConcurrentDictionary<string, ConcurrentQueue<DataFrame>>();
        public static Dictionary<string, bool> VUList
        {
            get { return null;}
            set { }
        }
        /// <summary>
        /// Plain Dictionary instances, unlike the concurrent collections above, so access from more
        /// than one thread needs its own synchronization.
        /// </summary>
        public static Dictionary<string, bool> OnlineTestList = new Dictionary<string, bool>();
        static Dictionary<string, bool> unavailableFlag = new Dictionary<string, bool>();
        public static Dictionary<string, Queue<byte[]>> ReceiveDataList = new Dictionary<string, Queue<byte[]>>();
        private static long received_count = 0;//记录幅数
        /// <summary>
        /// 4096 bytes (1024 * 4), one array shared by every key because the field is static.
        /// </summary>
        private static byte[] buffer = new byte[1024* 4];
        public static bool isAppRunning = true;
        private static int _timeOutNum = 5;
        static int  receiveTimes = 0;
        

        private static void Send() 
        {

        }

        private static int ReceiveData(string key, int timeout, DataFrame write)
        {
            return 0;
        }

        public static void SendThreadStart() 
        {

        }
        public static void SendThreadClose()
        {

        }

        public static void SetOnlineState(string key) 
        {

        }

        private static bool ReceiveAndCheckTimeOut(string GUID,int timeout,bool checkLength) 
        {
            return true;
        }
        public static void AddProcessDataThread(string guid)
        {

        }

    }
}
