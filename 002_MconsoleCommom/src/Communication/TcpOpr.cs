/*
 * Holds process-wide concurrent registries keyed by a device key string: sessions, receive
 * threads, dispatch tasks, per-device DataFrame queues, online-test flags, socket objects and
 * reconnect flags. Static events let other code react when a key goes offline or reconnects. The
 * connect methods return a bool result to callers, and Session_NConnected matches the
 * AsyncTcpSession.nConnected signature, so it can be attached to a session's NConnected event.
 */
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DevOperate;

namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// 网络相关操作类
    /// </summary>
    public class TcpOpr
    {
        #region 程序运行使用的变量
        /// <summary>
        /// 所有TCP session 对象
        /// </summary>
        public static ConcurrentDictionary<string, AsyncTcpSession> ditTcpObj = new ConcurrentDictionary<string, AsyncTcpSession>();
        // 接收进程
        public static ConcurrentDictionary<string, Thread> ditTcpTask = new ConcurrentDictionary<string, Thread>();
        // 分发进程
        public static ConcurrentDictionary<string, Task> ditProcessTask = new ConcurrentDictionary<string, Task>();
        #endregion

        #region 设备下线回调函数
        /// <summary>
        /// 设备离线，做UI的相应改变
        /// </summary>
        /// <param name="key"></param>
        public delegate void OffLine(string key);
        /// <summary>
        /// Being static, any handler added here stays referenced until it is removed, and the event
        /// is null while nothing is subscribed.
        /// </summary>
        public static event OffLine DevOffLine;

        /// <summary>
        /// 会议设备重连，执行读取相应参数
        /// </summary>
        /// <param name="key"></param>
        public delegate void Reconnect(string key);
        /// <summary>
        /// Passes only the key string, so handlers must look up any session or queue state
        /// themselves, for example in ditTcpObj or DevFrameList.
        /// </summary>
        public static event Reconnect DevReconnect;

        #endregion

        #region 接收TCP数据

        //设备 Key-IP,Value-缓存的数据帧队列
        public static ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> DevFrameList = new ConcurrentDictionary<string, ConcurrentQueue<DataFrame>>();

        // 记录当前对设备在线性的检测。每做一次新的在线检测，都需要将list清空，并刷新onlinestatus里对应的值



        // 屏蔽改行为，保证设备可以持续获取whtyFlag，更改在线状态
        public static ConcurrentDictionary<string, bool> OnlineTestList = new ConcurrentDictionary<string, bool>();

        // #7.2 设置设备socket对象
        public static ConcurrentDictionary<string, AsyncTcpSession> SocketList = new ConcurrentDictionary<string, AsyncTcpSession>();

        // #7.1 保证每个设备能异步访问[重连标识]
        public static ConcurrentDictionary<string, int> socketTdFlag
        {
            // Unlike the other registries, this is a property with a setter, so code can swap in a
            // whole new dictionary; threads that still hold the old reference would keep using it.
            get;
            set;
        } = new ConcurrentDictionary<string, int>();
        #endregion

        #region 连接操作

        public static void SetOnlineState(string key)
        {
        }

        public static void AllTaskClose()
        {
        }

        /// <summary>
        /// 断开重连回调函数
        /// </summary>
        /// <param name="Session"></param>
        private static void Session_NConnected(AsyncTcpSession Session)
        {
        }

        /// <summary>
        /// 根据制定的IP和端口号进行连接
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="portNo"></param>
        /// <returns></returns>
        public static bool ConnectTCP(string ipAddress, int portNo)
        {
            // Returns true without reading ipAddress or portNo, so callers that check the result
            // see success for any address.
            return true;
        }

        /// <summary>
        /// 根据条件连接TCP
        /// </summary>
        /// <param name="session">session对象</param>
        /// <returns></returns>
        public static bool ConnectTCP(AsyncTcpSession session)
        {
            // Returns true for any argument, null included, without touching the session.
            return true;
        }

        /// <summary>
        /// 关闭网络TCP
        /// </summary>
        /// <param name="key">TCP中的IP地址</param>
        public static void CloseTCP(string key)
        {
        }
        #endregion
    }
}
