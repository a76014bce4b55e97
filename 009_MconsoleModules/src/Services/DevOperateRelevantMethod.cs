using DevOperate;
using PeltaNix;
using PeltaNix.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Calvonia.Modules.Models;

namespace Mconsole.Services
{
    /// <summary>
    /// One device link of the menu: a 004 ConnHelper queued on the shared ConnManage.
    /// </summary>
    public class DevConnection
    {
        public ConnHelper Conn { get; set; }
        public DevTcpClient tcpClient { get; set; }
        public IPEndPoint udpEndPoint { get; set; }
        public bool IsReconnected { get; set; }
        public bool IsReScanDevice { get; set; }
        public bool IsHeartThreadShutdown { get; set; }
    }

    /// <summary>
    /// The device end of a TCP link.
    /// </summary>
    public class DevTcpClient
    {
        public DevTcpClient(EndPoint remote) => Client = new DevSocketInfo { RemoteEndPoint = remote };
        public DevSocketInfo Client { get; }
    }

    public class DevSocketInfo
    {
        public EndPoint RemoteEndPoint { get; set; }
    }

    public class NetworkMain
    {
        public Enum_DEVSTATE NetworkState { get; set; } = Enum_DEVSTATE.Search;
    }

    /// <summary>
    /// The device menu's links and device records. Every link is a 004 ConnHelper on its
    /// ConnManage; replies go to a 006 DataProcessing.
    /// </summary>
    public partial class DevOperateRelevantMethod : IDisposable
    {
        public static DevOperateRelevantMethod Instance { get; set; } = new DevOperateRelevantMethod(string.Empty);

        /// <summary>
        /// Port the devices listen on (the module's network port).
        /// </summary>
        public static int DevicePort { get; set; } = 8234;

        public string NetIP { get; }

        public ConnManage DevConn { get; } = new ConnManage();

        public TeltaRex.BLL.DataProcessing ReceiveBLL { get; } = new TeltaRex.BLL.DataProcessing();

        public DevOperateRelevantMethod(string pcIp)
        {
            NetIP = pcIp;
            ReceiveBLL.ReadBack_Event += AnswerRead;
            ReceiveBLL.Broadcast_Event += DevInfoReply;
            ReceiveBLL.AddDevice_Event += DevNameReply;
        }

        /// <summary>
        /// The record of the device on the link with this key.
        /// </summary>
        private DevRelatedInfo GetDevrelatedInfFromKey(string key)
        {
            string ip = ClientConnectCollection.FirstOrDefault(item => item.Value.Conn._key == key).Key;
            return ip != null ? GetDevrelatedInfFromIp(ip) : null;
        }

        /// <summary>
        /// The device's info reply: its record takes the product id and address, the info (version,
        /// date) is reported (DataReceive_DevInf), then the device is asked for its name (in that
        /// product id and address).
        /// </summary>
        private void DevInfoReply(string key, object baseMode, object devInfo)
        {
            DevRelatedInfo rel = GetDevrelatedInfFromKey(key);
            if (rel == null) return;
            ProDevInf info = (ProDevInf)devInfo;
            rel.proid = info.ProId;
            rel.addr = info.DevAddr;
            DataReceive_DevInf?.Invoke(rel, info);
            SendBlock(rel, null, CFunIndex.FUN_DEVNAME_GET);
        }

        /// <summary>
        /// The device's name reply completes its record, which is then reported (DataReceive_Updata).
        /// </summary>
        private void DevNameReply(string key, string name, BaseMode baseMode)
        {
            DevRelatedInfo rel = GetDevrelatedInfFromKey(key);
            if (rel == null) return;
            rel.devname = name;
            DataReceive_Updata?.Invoke(rel);
        }

        public event Action<DevRelatedInfo> DataReceive_Updata;
        public event Action<DevRelatedInfo, ProDevInf> DataReceive_DevInf;
        public event Action<NetDev> DataReceive_UpgradeState;
        public event Action<string, byte> DataReceive_ConnecAck;
        public event Action<Enum_InfReadState> DataReceive_InfRead;

        public ConcurrentDictionary<string, DevConnection> NetIP2MACDic { get; } = new ConcurrentDictionary<string, DevConnection>();
        public ConcurrentDictionary<string, DevConnection> ClientConnectCollection { get; } = new ConcurrentDictionary<string, DevConnection>();
        public ConcurrentDictionary<string, DevRelatedInfo> DevRelatedList { get; } = new ConcurrentDictionary<string, DevRelatedInfo>();
        public ConcurrentDictionary<string, long> DeviceMACDropCount { get; } = new ConcurrentDictionary<string, long>();
        public ConcurrentDictionary<string, string> DeviceExistCollection { get; } = new ConcurrentDictionary<string, string>();
        public ConcurrentDictionary<string, string> ModelGuidList { get; } = new ConcurrentDictionary<string, string>();
        public ConcurrentDictionary<string, string> SnList { get; } = new ConcurrentDictionary<string, string>();
        public NetworkMain TcpMain { get; } = new NetworkMain();

        public bool TCPIsOpened { get; private set; }
        public bool UdpIsOpened { get; private set; }

        /// <summary>
        /// Check handed to group commands: the device is linked.
        /// </summary>
        public Func<DeviceMenuModel, bool> IMCheck => model => model?.IP != null && ClientConnectCollection.ContainsKey(model.IP);

        /// <summary>
        /// Starts the send/receive threads of the link for the PC address.
        /// </summary>
        public void StartTCP(string pcIp)
        {
            if (!TCPIsOpened)
            {
                DevConn.StartThread();
                DevConn.AddDataReceiveProEvent(ReceiveBLL.Receive);
            }
            TcpMain.NetworkState = Enum_DEVSTATE.Connect;
            TCPIsOpened = true;
        }

        public void DevUdpStart()
        {
            UdpIsOpened = TCPIsOpened;
        }

        /// <summary>
        /// Opens the link (TCP unless another type is asked for) to the device at ip, once, on the
        /// port asked for, else the one the device's CH9121 record reports, else DevicePort; a
        /// second connect to a linked address is refused (null).
        /// </summary>
        public Task<DevConnection> GetConnection(string ip, int port = 0, PeltaNix.Model.ConnType type = PeltaNix.Model.ConnType.TCP)
        {
            return Task.Run(() =>
            {
                if (!TCPIsOpened || string.IsNullOrEmpty(ip) || ClientConnectCollection.ContainsKey(ip))
                    return null;
                DevRelatedInfo rel = GetDevrelatedInfFromIp(ip);
                if (port <= 0)
                    port = rel?.netDev?.PortNo > 0 ? (int)rel.netDev.PortNo : DevicePort;
                ConnHelper conn = new ConnHelper(Guid.NewGuid().ToString(), DevConn.ReceivedFrameList);
                conn._IP = ip;
                conn._netPort = port;
                conn._locationIP = NetIP;
                IPEndPoint remote = new IPEndPoint(IPAddress.Parse(ip), port);
                DevConnection link = new DevConnection { Conn = conn, tcpClient = new DevTcpClient(remote), udpEndPoint = remote };
                // Listed before it opens, so the device's answer to the broadcast finds its record.
                if (!ClientConnectCollection.TryAdd(ip, link))
                    return null;
                if (!TeltaRex.Helper.ScanHelper.Open(DevConn, conn, type))
                {
                    ClientConnectCollection.TryRemove(ip, out _);
                    return null;
                }
                NetIP2MACDic[ip] = link;
                if (rel != null)
                    rel.State = Enum_DEVSTATE.Connect;
                return link;
            });
        }

        public SocketState GetCurConnectState(Enum_ConnectType type, string ip)
        {
            return ip != null && ClientConnectCollection.TryGetValue(ip, out DevConnection link) && link.Conn.GetConnStatus() ? SocketState.Open : SocketState.Closed;
        }

        public Task CloseConnection(string ip)
        {
            if (ip != null && ClientConnectCollection.TryRemove(ip, out DevConnection link))
            {
                DevConn.RemoveConn(link.Conn._key);
                link.Conn.CloseConn();
                NetIP2MACDic.TryRemove(ip, out _);
            }
            DevRelatedInfo rel = GetDevrelatedInfFromIp(ip);
            if (rel != null)
                rel.State = Enum_DEVSTATE.Search;
            return Task.CompletedTask;
        }

        public DevRelatedInfo GetDevrelatedInfFromIp(string ip)
        {
            return DevRelatedList.Values.FirstOrDefault(item => item.Ip == ip);
        }

        /// <summary>
        /// Forgets a removed device's record, so a later search adds its row again.
        /// </summary>
        public void RemoveDevRelated(DevRelatedInfo rel)
        {
            foreach (KeyValuePair<string, DevRelatedInfo> item in DevRelatedList.Where(item => item.Value == rel).ToList())
                DevRelatedList.TryRemove(item);
        }

        public DevRelatedInfo GetDevrelatedInfFromMac(string mac)
        {
            return mac != null && DevRelatedList.TryGetValue(mac, out DevRelatedInfo rel) ? rel : null;
        }

        public Task RemoveMac(string mac)
        {
            DeviceExistCollection.TryRemove(mac, out _);
            return Task.CompletedTask;
        }

        public Task AddOrUpdateSnList(string sn, string ip)
        {
            if (sn != null)
                SnList[sn] = ip;
            return Task.CompletedTask;
        }

        public void SetDHCPImgSource(bool dhcp, DevRelatedInfo related)
        {
            related.netDev ??= new NetDev();
            related.netDev.ipType = dhcp ? NetDev.IPType.AUTO : NetDev.IPType.Static;
        }

        public void RequestUpgradeState(NetDev netDev)
        {
            DataReceive_UpgradeState?.Invoke(netDev);
        }

        public void OpenReadTimer(string ip, int interval)
        {
            DataReceive_InfRead?.Invoke(Enum_InfReadState.IfReadStartTCP);
        }

        /// <summary>
        /// Sends the set a device menu operation names (mute on/off) to the device.
        /// </summary>
        public void ProductTypeRelevantSetCommand(OperateParameterModel operate)
        {
            DevRelatedInfo rel = DevRelatedList.Values.FirstOrDefault(item => item.guid == operate.DevInfo_Guid);
            if (rel == null) return;
            rel.MainGain.Mute = operate.DevelopType == "MuteOpen" ? (byte)1 : (byte)0;
            SendMainGain(rel);
        }

        /// <summary>
        /// Sends the gain value the menu's slider hands over as the main gain of the linked devices;
        /// false for anything that is no number.
        /// </summary>
        public bool GainMethod(object sender)
        {
            string value = sender?.ToString();
            if (!float.TryParse(value, out _)) return false;
            GainMainMethod(new DeviceMenuModel { MReadValue = value });
            return true;
        }

        public void GainMainMethod(DeviceMenuModel model)
        {
            foreach (DevRelatedInfo rel in DevRelatedList.Values.Where(item => item.State == Enum_DEVSTATE.Connect))
            {
                if (!float.TryParse(model.MReadValue, out float gain)) continue;
                rel.GainValue = model.MReadValue;
                rel.MainGain.Value = gain;
                SendMainGain(rel);
            }
        }

        public void OpenMute(DeviceMenuModel model) => SetMute(model, true);
        public void CloseMute(DeviceMenuModel model) => SetMute(model, false);
        public void EnableGainPattern(DeviceMenuModel model) => model.IsSelect = true;
        public void DisableGainPattern(DeviceMenuModel model) => model.IsSelect = false;
        public void ProgramLockOff(DeviceMenuModel model) => model.IsLock = false;

        private void SetMute(DeviceMenuModel model, bool on)
        {
            model.Mute = on;
            ProductTypeRelevantSetCommand(new OperateParameterModel { DevelopType = on ? "MuteOpen" : "MuteClose", DevInfo_Guid = model.DevInfo_Guid });
        }

        /// <summary>
        /// Queues the device's gain block (value, mute) on its link.
        /// </summary>
        public bool SendMainGain(DevRelatedInfo rel) => SendBlock(rel, rel?.MainGain, CFunIndex.AMP_DEVICE_GAIN);

        /// <summary>Queues a channel's name block on the device's link.</summary>
        public bool SendChannelName(DevRelatedInfo rel, ProChanel_Name_Set name) => SendBlock(rel, name, CFunIndex.FUN_CHANNEL_NAME_SET);

        /// <summary>Queues a channel's delay block on the device's link.</summary>
        public bool SendDelay(DevRelatedInfo rel, ProDelay delay) => SendBlock(rel, delay, CFunIndex.FUN_DELAY_SET);

        /// <summary>Queues a channel's noise-gate block on the device's link.</summary>
        public bool SendNoiseGate(DevRelatedInfo rel, ProRmsDrc gate) => SendBlock(rel, gate, CFunIndex.FUN_NOISEGATE_SET);

        /// <summary>Queues a test-signal generator block (sine, pink or white noise) on the device's link.</summary>
        public bool SendTestSignal(DevRelatedInfo rel, ProBase generator)
        {
            if (generator == null) return false;
            return SendBlock(rel, generator, generator is ProSineWave ? CFunIndex.FUN_SINE_WAVE_SET : generator is ProPinkNoise ? CFunIndex.FUN_PINK_NOISE_SET : CFunIndex.FUN_WHITE_NOISE_SET);
        }

        /// <summary>Queues the input source mode block on the device's link.</summary>
        public bool SendInputSource(DevRelatedInfo rel, ProInSrc source) => SendBlock(rel, source, CFunIndex.FUN_INPUT_SOURCE_SET);

        /// <summary>
        /// Reads waiting for the device's answer, per link key, answer type and module index (the
        /// block asked for), in the order asked: each applies the answer to what asked for it.
        /// </summary>
        private readonly ConcurrentDictionary<(string key, Type answer, ushort module), ConcurrentQueue<Action<object>>> reads = new ConcurrentDictionary<(string, Type, ushort), ConcurrentQueue<Action<object>>>();

        /// <summary>
        /// Queues block under its get code on the device's link; the device's answer (a TAnswer) is
        /// handed to apply, an answer going to the read of the block of its module index.
        /// </summary>
        public bool ReadBack<TAnswer>(DevRelatedInfo rel, object block, CFunIndex fun, Action<TAnswer> apply)
        {
            if (rel?.Ip == null || !ClientConnectCollection.TryGetValue(rel.Ip, out DevConnection link)) return false;
            reads.GetOrAdd((link.Conn._key, typeof(TAnswer), ModuleIndex(block)), _ => new ConcurrentQueue<Action<object>>()).Enqueue(answer => apply((TAnswer)answer));
            return SendBlock(rel, block, fun);
        }

        private void AnswerRead(string key, object block)
        {
            if (block != null && reads.TryGetValue((key, block.GetType(), ModuleIndex(block)), out ConcurrentQueue<Action<object>> waiting) && waiting.TryDequeue(out Action<object> apply))
                apply(block);
        }

        /// <summary>The module index a block starts with (0 for a block without one).</summary>
        private static ushort ModuleIndex(object block) => (block as ProBase)?.DevModule?.Index ?? 0;

        /// <summary>Queues a channel's gain block (value, mute, phase) on the device's link, in the
        /// frame layout (no DevAddr1) that the link's dispatcher reads the device's answers in.</summary>
        public bool SendGain(DevRelatedInfo rel, ProGain gain) => SendBlock(rel, gain, CFunIndex.FUN_GAIN_SET);

        /// <summary>Asks the device for a channel's gain block; its answer is copied into gain.Gain
        /// (kept as the same instance, so what listens to it stays attached) and gain reports the change.</summary>
        public bool ReadGain(DevRelatedInfo rel, ProGain gain) => ReadBack<ProGain>(rel, gain, CFunIndex.FUN_GAIN_GET, answer =>
        {
            if (gain.Gain != null)
            {
                gain.Gain.Value = answer.Gain.Value;
                gain.Gain.Mute = answer.Gain.Mute;
                gain.Gain.Phase = answer.Gain.Phase;
            }
            gain.Gain = gain.Gain ?? answer.Gain;
        });

        /// <summary>Asks the device for a channel's DEQ band (in the frame layout its answers are read
        /// in); the answer replaces deq.Deq, which reports the change.</summary>
        public bool ReadDeq(DevRelatedInfo rel, ProDeq deq) => ReadBack<ProDeq>(rel, deq, CFunIndex.FUN_DEQ_GET, answer => deq.Deq = answer.Deq);

        /// <summary>Asks the device for a channel's PEQ band (in the frame layout its answers are read
        /// in); the answer replaces peq.Peq, which reports the change.</summary>
        public bool ReadPeq(DevRelatedInfo rel, ProPeq peq) => ReadBack<ProPeq>(rel, peq, CFunIndex.FUN_PEQ_GET, answer => peq.Peq = answer.Peq);

        public void Dispose()
        {
            foreach (string ip in ClientConnectCollection.Keys.ToList())
                CloseConnection(ip);
            if (TCPIsOpened)
                DevConn.CloseThread();
            TCPIsOpened = UdpIsOpened = false;
        }
    }
}
