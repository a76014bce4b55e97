/*
 * Holds the connection state for one networked device: its key, address, port, unit name,
 * TcpClient, reader and writer, plus counters and flags for heartbeat timeouts and receive
 * tracking. Each field is exposed through a plain property with no checks, and DebuggerBrowsable
 * hides the backing fields so the debugger shows only the properties. Callers control the order of
 * use: the client, reader and writer are assigned from outside, and DisConnect only closes the
 * socket.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;

namespace DevOperate
{
    public class NetClient
    {
        #region 单设备数据
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DevKey;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string IP;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _Port;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string UnitName;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        TcpClient _NetWork;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DataFrame lastData;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int HeartBeats_TimeOut;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int Tick_Count;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int UnRec_Count;

        /// <summary>
        /// These are public and not allocated here, so whoever fills them decides their size.
        /// </summary>
        public byte[] buffer;
        public byte[] ByteList;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool bRec_Succ;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool IsBusy;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime dtSendTime;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BinaryReader reader;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BinaryWriter writer;
        #endregion

        #region 单设备属性访问
        public string DevKey              //外部索引键：序列号
        {
            get { return _DevKey; }
            set { _DevKey = value; }
        }

        public string Host
        {
            get { return IP; }
            set { IP = value; }
        }

        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        public string DevUnit
        {
            get { return UnitName; }
            set { UnitName = value; }
        }

        public TcpClient NetWork
        {
            get { return _NetWork; }
            set { _NetWork = value; }
        }

        public DataFrame LastData
        {
            get { return lastData; }
            set { lastData = value; }
        }

        /// <summary>
        /// Maps to HeartBeats_TimeOut; this class does not fix the unit or the range of the value.
        /// </summary>
        public int TimeOut
        {
            get { return HeartBeats_TimeOut; }
            set { HeartBeats_TimeOut = value; }
        }

        public int TimeCount
        {
            get { return Tick_Count; }
            set { Tick_Count = value; }
        }

        /// <summary>
        /// Plain storage; nothing in this class increments or resets the count.
        /// </summary>
        public int UnRecCount
        {
            get { return UnRec_Count; }
            set { UnRec_Count = value; }
        }

        /// <summary>
        /// RecSucc, IsBusyRec and SendTime are likewise only set and read by callers.
        /// </summary>
        public bool RecSucc
        {
            get { return bRec_Succ; }
            set { bRec_Succ = value; }
        }

        public bool IsBusyRec
        {
            get { return IsBusy; }
            set { IsBusy = value; }
        }

        public DateTime SendTime
        {
            get { return dtSendTime; }
            set { dtSendTime = value; }
        }

        public BinaryReader ByReader
        {
            get { return reader; }
            set { reader = value; }
        }

        public BinaryWriter ByWriter
        {
            get { return writer; }
            set { writer = value; }
        }
        #endregion

        public void DisConnect()
        {
            // Closes the client only when it exists and reports Connected. The NetWork field keeps
            // its reference, and the reader and writer are left as they are.
            if ((_NetWork != null) && (_NetWork.Connected)) _NetWork.Close();
        }
    }
}
