/*
 * Keeps one communication session per string key and routes outgoing frames, URL changes and
 * disconnects to it. ConnectAsync asks a channel factory for a connection and wraps it in a
 * DeviceSession. It subscribes the caller's receive callback and, in the second overload, a
 * heartbeat callback, then stores the session under the key. Before storing, it disposes any
 * existing session whose DeviceId matches the device-model key that has the given key as its PIN.
 * Sessions live in a concurrent dictionary, so callers on different threads can add frames and
 * look up sessions.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Commom.AppHelper;
using Mconsole.Commom.Communication.Http;
using Mconsole.Commom.Communication.Interface;
using Mconsole.Commom.Model;

namespace Mconsole.Commom.Communication.CommManage
{
    public sealed class DeviceCommManager
    {
        /// <summary>
        /// Shared instance; the public constructor still allows separate managers, each with its
        /// own session dictionary.
        /// </summary>
        public static DeviceCommManager Info = new DeviceCommManager();

        public DeviceCommManager() { }
        /// <summary>
        /// Maps the caller's key to its session; a repeated ConnectAsync with the same key
        /// overwrites the entry.
        /// </summary>
        private readonly ConcurrentDictionary<string, IDeviceSession> _sessions = new ConcurrentDictionary<string, IDeviceSession>();

        /// <summary>
        /// Frames for a key with no session are dropped without error.
        /// </summary>
        public void AddDataFrames(string key, DataFrame frames)
        {

            if (_sessions.TryGetValue(key, out var session))
            {
                session.EnqueueSend(frames);
            }
        }

        public async Task<IDeviceSession> ConnectAsync(
            string key,
            string connectionString,
            ICommChannelFactory factory, Action<string, DataFrame> receivdAction)
        {

            IConnection conn;
            // The factory is awaited first, so if it throws (the HTTP factory throws
            // InvalidOperationException on a failed connect) nothing is disposed or stored.
            conn = await factory.ConnectAsync(key, connectionString);
            // Looks up the device-model key whose PIN equals the connect key and disposes any
            // session whose DeviceId matches it. The disposed session is fetched again by that
            // DeviceId, not by the dictionary key being iterated, and it stays in the dictionary.
            foreach (var kvp in _sessions)
            {
                var s = kvp.Value;
                if (s == null)
                    continue;

                var CId = s.DeviceId ?? string.Empty;

                var devKey = BLLControlDevs.Instance.TraceDevModel.FirstOrDefault(d => d.Value.PIN == key).Key;

                if (CId == devKey)
                {
                    IDeviceSession dks = default;
                    this.TryGetSession(CId, out dks);
                    dks.Dispose();

                }
            }

            // Subscribing before storing means no frame received through the new session can reach
            // a session without its receive callback.
            var session = new DeviceSession(conn);
            session.PacketReceived += receivdAction;
            _sessions[key] = session;
            Loghelper.Info($"ConnectAsync suceessful. DeviceID:{key},LastTime:{DateTime.Now} ", DevOperate.LogType.Success);
            return session;
        }

        /// <summary>
        /// Same flow as the overload above, but it also wires heartbeat notifications, which
        /// DeviceSession raises on each heartbeat with the device id and on channel disconnect with
        /// ErrorCode.Disconect.
        /// </summary>
        public async Task<IDeviceSession> ConnectAsync(
                    string key,
                    string connectionString,
                    ICommChannelFactory factory, Action<string, DataFrame> receivdAction, Action<string> heartbeatAction)
        {

            IConnection conn;
            conn = await factory.ConnectAsync(key, connectionString);
            foreach (var kvp in _sessions)
            {
                var s = kvp.Value;
                if (s == null)
                    continue;

                var CId = s.DeviceId ?? string.Empty;

                var devKey = BLLControlDevs.Instance.TraceDevModel.FirstOrDefault(d => d.Value.PIN == key).Key;

                if (CId == devKey)
                {
                    IDeviceSession dks = default;
                    this.TryGetSession(CId, out dks);
                    dks.Dispose();

                }
            }

            var session = new DeviceSession(conn);
            session.PacketReceived += receivdAction;
            session.Heartbeat_Event += heartbeatAction;
            _sessions[key] = session;
            Loghelper.Info($"ConnectAsync suceessful. {key} is Online.LastTime:{DateTime.Now} ", DevOperate.LogType.Success);
            return session;
        }
        /// <summary>
        /// The lookup is by the dictionary key, which is the key given to ConnectAsync.
        /// </summary>
        public bool TryGetSession(string guid, out IDeviceSession session) => _sessions.TryGetValue(guid, out session);

        public void UpdateUrl(string key, string connectionString)
        {
            if (_sessions.TryGetValue(key, out var session))
            {
                session.UpdateUrl(connectionString);
            }
        }

        /// <summary>
        /// Disposes the session but leaves its entry in the dictionary, so TryGetSession still
        /// finds the disposed session until a later ConnectAsync replaces it.
        /// </summary>
        public void Disconnect(string guid)
        {
            if (_sessions.TryGetValue(guid, out var session))
            {
                session.Dispose();
            }
        }

        //Timeout退出登录通讯
        public event Action<string> TimeOut_Event;
        void OnTimeOut(string guid)
        {
            // Copying the delegate to a local first means a concurrent unsubscribe between the
            // null check and the call cannot cause a null invocation.
            var enrval = TimeOut_Event;
            enrval?.Invoke(guid);
        }
    }
}
