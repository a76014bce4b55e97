/*
 * Static registry of AsyncUdpSession objects for the device connections. ConnectUDP registers a
 * session under its GUID, binds it, starts its receive loop and lists the GUID as offline in
 * OnlineTestList; SetOnlineState later marks it online. CloseUDP closes the session's client and
 * removes the key from each dictionary here, and AllTaskClose calls CloseUDP for each key in
 * SocketList before emptying that list.
 */
using DevOperate;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication
{
    public class UdpOpr
    {
        /// <summary>
        /// Keyed by session GUID; the first ConnectUDP overload builds it as "udp:" followed by the
        /// IP, a colon and the port.
        /// </summary>
        public static ConcurrentDictionary<string, AsyncUdpSession> ditUdpObj = new ConcurrentDictionary<string, AsyncUdpSession>();
        public static ConcurrentDictionary<string, Thread> ditUdpTask = new ConcurrentDictionary<string, Thread>();
        public static ConcurrentDictionary<string, Task> ditProcessTask = new ConcurrentDictionary<string, Task>();

        public delegate void Reconnect(string key);
        public delegate void OffLine(string key);

        /// <summary>
        /// Raised with the bare IP address when a ConnectUDP overload fails.
        /// </summary>
        public static event OffLine DevOffLine;//监听而设的离线事件 
        public static event Reconnect DevReconnect;
        /// <summary>
        /// Per-key frame queues; CloseUDP removes a key's queue and then drains it.
        /// </summary>
        public static ConcurrentDictionary<string, ConcurrentQueue<DataFrame>> DevFrameList = new ConcurrentDictionary<string, ConcurrentQueue<DataFrame>>();
        public static ConcurrentDictionary<string, bool> OnlineTestList = new ConcurrentDictionary<string, bool>();

        public static ConcurrentDictionary<string, AsyncUdpSession> SocketList = new ConcurrentDictionary<string, AsyncUdpSession>();
        /// <summary>
        /// CloseUDP writes 0 through the indexer, which adds the key if absent, and removes it
        /// again at the end.
        /// </summary>
        public static ConcurrentDictionary<string, int> socketTdFlag = new ConcurrentDictionary<string, int>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetOnlineState(string key)
        {
            // Only keys already listed are updated, so a device can be marked online only after
            // ConnectUDP has added it.
            if (OnlineTestList.ContainsKey(key))
                OnlineTestList[key] = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AllTaskClose()
        {
            // CloseUDP does not touch SocketList, so the Clear after the loop is what empties it;
            // enumerating a ConcurrentDictionary does not throw if it changes meanwhile.
            if (SocketList.Count > 0)
            {
                foreach (var p in SocketList)
                {
                    CloseUDP(p.Key);
                }
                SocketList.Clear();
            }
            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Session_NConnected(AsyncUdpSession Session)
        {
            // Raised from AsyncUdpSession.Closed; an existing entry keeps its value, and a missing
            // one is added as offline.
            if (!OnlineTestList.ContainsKey(Session.GUID))
                OnlineTestList.TryAdd(Session.GUID, false);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ConnectUDP(string ipAddress, int portNo,string localIP)
        {
            try
            {
                AsyncUdpSession.nConnected nConn = null;

                AsyncUdpSession session = new AsyncUdpSession(ipAddress, portNo, localIP);
                string sessionID = "udp:" + ipAddress + @":" + portNo;
                session.GUID = sessionID;
                // A new delegate is subscribed on every call, so connecting the same session
                // object twice makes Closed call Session_NConnected twice.
                if (nConn == null) nConn = new AsyncUdpSession.nConnected(Session_NConnected);
                session.NConnected += nConn;

                // If the ID is already registered, TryAdd returns false and the earlier session
                // stays in the dictionary, while this new one is still bound and started below.
                if (session != null) UdpOpr.ditUdpObj.TryAdd(sessionID, session);
                //启动
                session.Connect();
                session.Send();
                OnlineTestList.TryAdd(session.GUID, false);
            }
            catch (Exception ex)
            {
                // A failure from parsing, binding or starting the receive lands here; the session
                // may already be in ditUdpObj, because TryAdd runs before Connect.
                LogHelper.Write(ipAddress + ":连接出错:" + ex.ToString(), LogType.ERROR);
                if (DevOffLine != null)
                {
                    DevOffLine(ipAddress);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the caller's session and its existing GUID as the key instead of building one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ConnectUDP(AsyncUdpSession session)
        {
            try
            {
                AsyncUdpSession.nConnected nConn = null;

                string sessionID = session.GUID;
                if (nConn == null) nConn = new AsyncUdpSession.nConnected(Session_NConnected);
                session.NConnected += nConn;

                if (session != null) UdpOpr.ditUdpObj.TryAdd(sessionID, session);
                //启动
                session.Connect();
                session.Send();
                OnlineTestList.TryAdd(session.GUID, false);
            }
            catch (Exception ex)
            {
                LogHelper.Write(session.IP + ":连接出错:" + ex.ToString(), LogType.ERROR);
                if (DevOffLine != null)
                {
                    DevOffLine(session.IP);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// The session's client is closed before the key's entries are removed, and each close call
        /// catches its own errors so the removal still runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseUDP(string key)
        {
            try
            {
                socketTdFlag[key] = 0;
                if (ditUdpObj.ContainsKey(key))
                {
                    try
                    {
                        AsyncUdpSession mSession = ditUdpObj[key];
                        if (mSession != null)
                        {
                            try
                            {
                                // Both calls close the same UdpClient, because AsyncUdpSession
                                // uses one instance for sending and receiving.
                                mSession.CloseSendBroadcast();
                            }
                            catch { }
                            try
                            {
                                mSession.CloseReceiveBroadcast();
                            }
                            catch { }
                        }

                    }
                    catch (Exception ex)
                    {
                        LogHelper.Write("执行关闭UDP监听时，部分资源已释放，不过可忽略，错误信息" + ex.ToString(), LogType.DEBUG);
                    }

                    // Thread and task entries are only removed from their dictionaries; nothing
                    // here stops or waits for them.
                    Thread th = null;
                    ditUdpTask.TryRemove(key, out th);
                    Task task = null;
                    ditProcessTask.TryRemove(key, out task);
                    ditUdpObj.TryRemove(key, out var session);
                    
                    if (OnlineTestList.ContainsKey(key))
                    {
                        OnlineTestList.TryRemove(key, out _);
                    }
                    ConcurrentQueue<DataFrame> val;
                    if (DevFrameList.TryRemove(key, out val) && val.Count > 0)
                    {
                        while (val.TryDequeue(out _)) { }
                    }
                    
                    LogHelper.Write("已关闭" + key + "UDP监听！", LogType.DEBUG);
                }
                // Runs whether or not the key was registered, removing the entry the indexer write
                // above may have added.
                socketTdFlag.TryRemove(key, out _);
            }
            catch(Exception ex)
            {
                LogHelper.Write("UDP关闭出错："+ex.ToString(), LogType.ERROR);
            }
        }
       
    }

}
