/*
 * Wraps the SuperSocket client session and adds an IP, a stop flag and a GUID that callers can
 * read and set, plus an NConnected event that hands the session itself to subscribers. It
 * overrides the base connected, closed, error and data-received hooks, and adds its own Connect
 * and two Send overloads. Two AutoResetEvent fields start signalled, so the first wait on each
 * passes at once.
 */
using System;
using SuperSocket.ClientEngine;
using System.Threading;
using DevOperate;

namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// 对SuperSocket.Net提供的AsyncTcpSession进行封装
    /// </summary>
    public class AsyncTcpSession : SuperSocket.ClientEngine.AsyncTcpSession
    {
        private string _ip;
        private int PortNo;
        private int _timeOutNum = 0;
        private bool _isStop;


        /// <summary>
        /// 控制offline消息的进入---------------
        /// </summary>
        // 开始信号
        private volatile bool passReceive = false;

        private string _guid; // 此类创建的时候生成一个GUID
        private int timeout = 0;

        /// <summary>
        /// Created signalled, so the first WaitOne returns at once and resets the event; any later
        /// wait blocks until Set is called.
        /// </summary>
        private AutoResetEvent conResetEvent = new AutoResetEvent(true);
        private AutoResetEvent recResetEvent = new AutoResetEvent(true);

        #region 属性
        /// <summary>
        /// 连接的IP
        /// </summary>
        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public bool IsStop
        {
            get { return _isStop; }
            set { _isStop = value; }
        }

        public string GUID
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Handlers receive the session instance, so one handler can serve many sessions and tell
        /// them apart by IP or GUID.
        /// </summary>
        public delegate void nConnected(AsyncTcpSession Session);
        public event nConnected NConnected;

        private CFunIndex _funIndex;

        #endregion

        /// <summary>
        /// 新建的AsyncTcpSession对象应及时传参
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="portNo"></param>
        public AsyncTcpSession(string ip, int portNo)
        {
        }

        public void Connect()
        { }

        public void Send(byte[] data)
        {
        }

        /// <summary>
        /// 返回true
        /// </summary>
        /// <returns></returns>
        private bool WaitForContinue()
        {
            // Returns true unconditionally, so any caller that gates on it goes on.
            return true;
        }

        protected override void OnConnected()
        {
        }

        protected override void OnClosed()
        {
        }


        protected override void OnError(Exception e)
        {
        }

        protected override void OnDataReceived(byte[] data, int offset, int length)
        {
        }
        
        /// <summary>
        /// 补发
        /// </summary>
        public void Send()// #7.0
        {
        } 
    }
}
