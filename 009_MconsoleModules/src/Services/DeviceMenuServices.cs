/*
 * Backs the device menu with process-wide singletons and small helpers. These include a keyed
 * message hub, lock, visibility and heartbeat records, timers, a click debouncer, a network scan
 * wrapper and extension members for found devices. Almost all state sits in static instances or
 * static properties that every caller shares for the life of the process, and timer ticks arrive
 * on pool threads. Device commands go through MCommand, which looks up a device's related info and
 * connection in DevOperateRelevantMethod and queues frames there, returning tasks that are already
 * complete. A scan runs from NetDeviceScanner.Start until Stop disposes it.
 */
using Calvonia.Modules.Models;
using DevOperate;
using PeltaNix.Helper;
using PeltaNix.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Timers;

namespace Mconsole.Services
{
    public enum ConnectState
    {
        Offline,
        Online,
        LoadConn,
        WaitDevReScan,
        Contradiction,
        Other
    }

    public enum Enum_ConnectState
    {
        Offline,
        Online
    }

    public enum ConnType
    {
        ConnStatic,
        ConnDHCP
    }

    public enum Enum_InfReadState
    {
        IfReadStartTCP,
        IfReadEndTCP
    }

    public enum Enum_LogType
    {
        Operation,
        Project
    }

    public enum MonitorState
    {
        Start,
        Hold
    }

    public enum MessageType
    {
        ProjecSaveStart
    }

    public enum ModeRegisterEnum
    {
        global_gain,
        h_global_gain,
        devSelect
    }

    public enum Enum_DEV_SELECT_SOURCE : ushort
    {
        DEFAULT,
        APP
    }

    /// <summary>
    /// Byte-backed so a raw byte can be compared against it. DevLock.ProgramLockOnAndOff treats
    /// only DeviceLockEnable (1) as locked.
    /// </summary>
    public enum Enum_SelfOccupation : byte
    {
        DeviceLockDisable,
        DeviceLockEnable
    }

    public enum GainLinkageState
    {
        None,
        Horizontal,
        UpDown
    }

    public enum GainState
    {
        PassiveMode,
        ActiveMode
    }

    public enum EnState
    {
        Normal,
        SingleChip
    }

    public static class FunctionID
    {
        public const string frequency = "frequency";
        public const string global_freq = "global_freq";
    }

    public static class MessageSourceClass
    {
        public const string DeviceMenu = "DeviceMenu";
    }

    public static class MonitorConstant
    {
        public const string PendingVerification = "PendingVerification";
    }

    /// <summary>
    /// Keys of the messages the device menu sends.
    /// </summary>
    public static class EventKeys
    {
        /// <summary>
        /// Each key's value equals its own name, so the constant used to subscribe and the one used
        /// to send always match.
        /// </summary>
        public const string HomePageMonitorEvent = nameof(HomePageMonitorEvent);
        public const string MainCallDeviceMsg = nameof(MainCallDeviceMsg);
        public const string ProjectParamGetStart = nameof(ProjectParamGetStart);
        public const string DeviceLockSetAckEvent = nameof(DeviceLockSetAckEvent);
        public const string MainMenuMsg = nameof(MainMenuMsg);
        public const string ProjectLoadComplete = nameof(ProjectLoadComplete);
        public const string HomePageChangeGainToActiveModeEvent = nameof(HomePageChangeGainToActiveModeEvent);
        public const string HomePageDialogEvent = nameof(HomePageDialogEvent);
        public const string GainSliderEvent = nameof(GainSliderEvent);
        public const string MarkGainTo1 = nameof(MarkGainTo1);
        public const string MarkGainTo5 = nameof(MarkGainTo5);
        public const string SoftwareCustomerIdHadChanged = nameof(SoftwareCustomerIdHadChanged);
    }

    /// <summary>
    /// Messages by key: a sender names its source and key, subscribers of the key get them.
    /// </summary>
    public class EventManager
    {
        public static EventManager MessageInstance { get; } = new EventManager();

        /// <summary>
        /// One handler per key: SubscribeToEvent replaces any earlier handler rather than adding to
        /// it, so two subscribers to the same key can't both be called.
        /// </summary>
        private readonly ConcurrentDictionary<string, Action<string, string>> _subscribers = new ConcurrentDictionary<string, Action<string, string>>();

        /// <summary>
        /// Raised for every message, whatever its key, before the keyed handler runs.
        /// </summary>
        public event Action<string, string, object[]> MessageSent;

        /// <summary>
        /// Packs the three arguments, guid and trackGuid into one five-item array for MessageSent,
        /// with unset ones left null. The keyed handler then gets the key and only arg1 as text, or
        /// null when arg1 is null. Example: SendMessage(src, "MarkGainTo1", 5) hands the handler
        /// ("MarkGainTo1", "5").
        /// </summary>
        public void SendMessage(string source, string key, object arg1 = null, object arg2 = null, object arg3 = null, string guid = null, string trackGuid = null)
        {
            MessageSent?.Invoke(source, key, new[] { arg1, arg2, arg3, guid, trackGuid });
            if (_subscribers.TryGetValue(key, out Action<string, string> action))
                action(key, arg1?.ToString());
        }

        public void SubscribeToEvent(string key, Action<string, string> action) => _subscribers[key] = action;

        /// <summary>
        /// Removing a key that has no handler does nothing.
        /// </summary>
        public void UnsubscribeFromEvent(string key) => _subscribers.TryRemove(key, out _);
    }

    public static class LoggerHelper
    {
        /// <summary>
        /// All three levels write through the same Info log, so Debug text can't be told from Info.
        /// Error appends the exception's ToString, which includes its message and stack.
        /// </summary>
        public static void Info(string message) => AppHelper.LogHelper.Info.AddLogStr(message);
        public static void Debug(string message) => AppHelper.LogHelper.Info.AddLogStr(message);
        public static void Error(string message, Exception ex) => AppHelper.LogHelper.Info.AddLogStr($"{message} {ex}");
    }

    /// <summary>
    /// Text of a language resource key; the program sets the lookup into its resources.
    /// </summary>
    public static class LanguageResources
    {
        /// <summary>
        /// Null until the program sets it; invoking it before then throws NullReferenceException.
        /// </summary>
        public static Func<string, string> Lookup { get; set; }
    }

    public static class NotifyService
    {
        public static event Action<bool, string> Notified;

        /// <summary>
        /// Subscribers get the success flag and the message; with no subscribers the call does
        /// nothing.
        /// </summary>
        public static void Notify(bool success, string message, bool autoClose) => Notified?.Invoke(success, message);
    }

    /// <summary>
    /// Sign-in state of the console. A demo sign-in needs no licence count.
    /// </summary>
    public class LOGIN
    {
        private static readonly LOGIN _instance = new LOGIN();
        public static LOGIN GetInstance() => _instance;

        public bool IsDemo { get; private set; }

        public List<DevRelatedInfo> DevRelatedInfos { get; } = new List<DevRelatedInfo>();

        /// <summary>
        /// Locks on the list object itself, so any other thread that changes DevRelatedInfos must
        /// lock the same list for this to hold. Removing an item that isn't in the list does
        /// nothing.
        /// </summary>
        public void RemoveDevRelatedInfo(DevRelatedInfo info)
        {
            lock (DevRelatedInfos)
                DevRelatedInfos.Remove(info);
        }
    }

    /// <summary>
    /// Stand-in for the licence store (outside code that can't be had here): it holds no licence,
    /// so it grants no device count.
    /// </summary>
    public static class LicenseStore
    {
        /// <summary>
        /// Always grants a count of 0.
        /// </summary>
        public static int DeviceLicenseCount() => 0;
    }

    public static class AppPathHelper
    {
        public static int DeviceNumLimit { get; set; } = 64;

        /// <summary>
        /// Serializes an anonymous object, giving the JSON {"key":"PendingVerification","Args":[]}.
        /// </summary>
        public static string GetPendingVerificationMessageJson() => Newtonsoft.Json.JsonConvert.SerializeObject(new { key = MonitorConstant.PendingVerification, Args = new object[] { } });
    }

    public static class AppVariable
    {
        public static bool IF_READ_SUCCESS { get; set; }
        public static int _intervalTime { get; set; } = 500;
    }

    public static class HelperState
    {
        public static bool IsRepeatedPopUp { get; set; }
        public static System.Windows.Window IPWindow { get; set; }
    }

    public static class FileterHelper
    {
        public static string OriginMonitorPath { get; set; }
    }

    public static class GainSwitch
    {
        public static GainLinkageState GainLinkageType { get; set; }
        public static GainState SwitchState { get; set; }
        public static bool IsClickAction { get; set; }
        public static Dictionary<string, string> Gains { get; } = new Dictionary<string, string>();

        /// <summary>
        /// A null GUID is ignored; a repeated GUID overwrites the stored gain.
        /// </summary>
        public static void ShowGain(string devInfoGuid, string gain)
        {
            if (devInfoGuid != null)
                Gains[devInfoGuid] = gain;
        }
    }

    public class ProductModel
    {
        public static string Gain { get; set; }
    }

    /// <summary>
    /// Addresses taken by devices of other home pages; one over the limit is refused.
    /// </summary>
    public class PalsarManager
    {
        public static PalsarManager Instance { get; } = new PalsarManager();

        public ConcurrentDictionary<string, string> ReadyHomePages { get; } = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Use count per IP; an IP missing from the map counts as zero.
        /// </summary>
        public ConcurrentDictionary<string, int> IpUse { get; } = new ConcurrentDictionary<string, int>();
        public int IpLimit { get; set; } = 1;

        /// <summary>
        /// False for a null GUID; otherwise true only when the GUID is a key of ReadyHomePages,
        /// whatever value it maps to.
        /// </summary>
        public bool CheckHomePageReady(string homePageGuid) => homePageGuid != null && ReadyHomePages.ContainsKey(homePageGuid);

        /// <summary>
        /// Over the limit means the count has reached IpLimit, not passed it. With the default
        /// limit of 1, an IP already used once returns true and an unused one returns false. A null
        /// IP always returns false.
        /// </summary>
        public bool CheckIsOverLimitByIP(string ip) => ip != null && IpUse.GetValueOrDefault(ip) >= IpLimit;
    }

    public class DevLockInfo
    {
        public string IP { get; set; }
        public string MAC { get; set; }
        public string GetMES() => $"{IP} {MAC} locked";
    }

    public static class DeviceLockExtensions
    {
        /// <summary>
        /// C# extension block that adds a static GetInstance to DevOperate.DeviceLock, so
        /// DeviceLock.GetInstance() yields the registry below.
        /// </summary>
        extension(DevOperate.DeviceLock)
        {
            /// <summary>
            /// The console's record of locked devices.
            /// </summary>
            public static DeviceLockRegistry GetInstance() => DeviceLockRegistry.Instance;
        }
    }

    /// <summary>
    /// Devices locked by their lock set, by IP and by MAC.
    /// </summary>
    public class DeviceLockRegistry
    {
        public static DeviceLockRegistry Instance { get; } = new DeviceLockRegistry();

        /// <summary>
        /// The lookups below scan the values and never use these keys.
        /// </summary>
        public ConcurrentDictionary<string, DevLockInfo> Locks { get; } = new ConcurrentDictionary<string, DevLockInfo>();

        /// <summary>
        /// Linear scan returning the first lock whose IP matches exactly. With several matches,
        /// which one comes first follows the dictionary's enumeration order. Null input returns
        /// null without scanning.
        /// </summary>
        public DevLockInfo CheckDeviceLockByIP(string ip) => ip != null ? Locks.Values.FirstOrDefault(item => item.IP == ip) : null;

        /// <summary>
        /// Same scan by MAC. The comparison is ordinal and case-sensitive, so "AA-BB" and "aa-bb"
        /// don't match.
        /// </summary>
        public DevLockInfo CheckDeviceLockByMac(string mac) => mac != null ? Locks.Values.FirstOrDefault(item => item.MAC == mac) : null;
    }

    public class DevLock
    {
        private static readonly DevLock _instance = new DevLock();
        public static DevLock GetInstance() => _instance;

        /// <summary>
        /// IsLock becomes true only for DeviceLockEnable (1); 0 and any other byte, such as 2,
        /// unlock.
        /// </summary>
        public void ProgramLockOnAndOff(DeviceMenuModel model, byte state) => model.IsLock = state == (byte)Enum_SelfOccupation.DeviceLockEnable;
    }

    public class VisibleModel
    {
        public string DevInfoGuid { get; set; }
        public string GroupGuid { get; set; }
        public EnState State { get; set; }
    }

    public class DevVisible
    {
        private static readonly DevVisible _instance = new DevVisible();
        public static DevVisible GetInstance() => _instance;

        public ConcurrentDictionary<string, VisibleModel> VisibleDic { get; } = new ConcurrentDictionary<string, VisibleModel>();

        /// <summary>
        /// Returns the first entry whose DevInfoGuid matches, or null. Entries are found by device
        /// GUID, not by dictionary key.
        /// </summary>
        public VisibleModel GetVisibleByDevInfoGuid(string guid) => VisibleDic.Values.FirstOrDefault(item => item.DevInfoGuid == guid);

        /// <summary>
        /// Collects the matches into a list first, then removes each by its key, so every entry for
        /// the device goes, whatever key it was stored under.
        /// </summary>
        public void RemoveVisible(string devInfoGuid)
        {
            foreach (var item in VisibleDic.Where(item => item.Value.DevInfoGuid == devInfoGuid).ToList())
                VisibleDic.TryRemove(item.Key, out _);
        }
    }

    public class TimerItem : Timer
    {
        /// <summary>
        /// Set once when the timer is built; AppTimeManage uses it as the key of kept timers.
        /// </summary>
        public string GuidForTimer { get; } = Guid.NewGuid().ToString();
    }

    public class AppTimeManage
    {
        private static readonly AppTimeManage _instance = new AppTimeManage();
        public static AppTimeManage GetInstance() => _instance;

        private readonly ConcurrentDictionary<string, TimerItem> _timers = new ConcurrentDictionary<string, TimerItem>();

        /// <summary>
        /// Returns the timer stopped, so the caller must Start it. Each tick calls tick with this
        /// same timer on a pool thread. Only with keep set is the timer recorded, and only recorded
        /// timers can be stopped and disposed through ClearTimer; the caller must dispose the
        /// others.
        /// </summary>
        public TimerItem CreateTimer(Action<TimerItem> tick, double interval, bool autoReset, bool keep)
        {
            TimerItem timer = new TimerItem { Interval = interval, AutoReset = autoReset };
            timer.Elapsed += (s, e) => tick(timer);
            if (keep)
                _timers[timer.GuidForTimer] = timer;
            return timer;
        }

        public void ClearTimer(string guid)
        {
            // An unknown or already-cleared GUID does nothing.
            if (_timers.TryRemove(guid, out TimerItem timer))
            {
                timer.Stop();
                timer.Dispose();
            }
        }
    }

    /// <summary>
    /// Runs an action once per key within an interval.
    /// </summary>
    public static class ClickDebouncer
    {
        private static readonly ConcurrentDictionary<string, DateTime> _last = new ConcurrentDictionary<string, DateTime>();

        /// <summary>
        /// The first call for a key runs; later calls within intervalMs of the last run are dropped
        /// and don't move the window. Example with 500 ms: calls at 0, 300 and 600 ms run at 0 and
        /// 600. Times come from the local clock, so a clock change shifts the window.
        /// </summary>
        public static void Execute(string key, Action action, int intervalMs)
        {
            DateTime now = DateTime.Now;
            if (_last.TryGetValue(key, out DateTime last) && (now - last).TotalMilliseconds < intervalMs)
                return;
            _last[key] = now;
            action();
        }
    }

    public static class DeviceProcessManager
    {
        /// <summary>
        /// Runs the action at once on the caller's thread and lets its exceptions through.
        /// </summary>
        public static void Execute(Action action) => action();
    }

    public static class IWeakEventManager
    {
        /// <summary>
        /// A direct synchronous call, the same as DeviceProcessManager.Execute.
        /// </summary>
        public static void Execute(Action action) => action();
    }

    public static class DeviceOptimizer
    {
        public static ConcurrentQueue<NetDev> Devices { get; } = new ConcurrentQueue<NetDev>();

        /// <summary>
        /// Adds to the tail of a shared first-in, first-out queue, so readers get devices in
        /// arrival order.
        /// </summary>
        public static void Enqueue(NetDev dev) => Devices.Enqueue(dev);
    }

    public class OperateParameterModel
    {
        public string DevelopType { get; set; }
        public string DevInfo_Guid { get; set; }
    }

    public class DevTelatedInfo
    {
        public string Guid { get; set; }
        public bool IsChoice { get; set; }
        public CustomerResult CustomerResult { get; set; }
    }

    public class CustomerResult
    {
        public string key { get; set; }
        public object[] Args { get; set; }
    }

    public class OriginMonitorMess
    {
        public Enum_DEV_SELECT_SOURCE SourceStatus { get; set; }
    }

    public class DevGlobalParam
    {
        public string SaveDataGuid { get; set; }
        public string CustomerID { get; set; }
    }

    public class PRESSkin
    {
        public static PRESSkin Instance { get; } = new PRESSkin();
        /// <summary>
        /// Null until something sets it.
        /// </summary>
        public DevGlobalParam GlobalParam { get; set; }
    }

    public class DetailsViewModel
    {
        private static DetailsViewModel _instance;
        /// <summary>
        /// Created on the first call and shared afterwards.
        /// </summary>
        public static DetailsViewModel GetInstance() => _instance ??= new DetailsViewModel();

        public ConcurrentDictionary<string, string> CustomerIdMessages { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// A null GUID is ignored; a repeated GUID replaces the stored message.
        /// </summary>
        public void SetCustomerIdMessage(string guid, string message)
        {
            if (guid != null)
                CustomerIdMessages[guid] = message;
        }
    }

    public class FuncStruct
    {
        public Action<DeviceMenuModel> EnableDevice { get; set; }
        public Action<DeviceMenuModel> DisableDevice { get; set; }
        public string Name { get; set; }
    }

    public class ViewModelStruct
    {
        public IList<DeviceMenuModel> DeviceList { get; set; }
        public DeviceMenuModel DeviceModel { get; set; }
        public List<DeviceMenuModel> DeviceLists { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Heartbeat of a linked device; the callback gets each answer.
    /// </summary>
    public class HeartMess
    {
        /// <summary>
        /// The callback is fixed at construction. LastBeat stays DateTime.MinValue until a beat
        /// stamps it.
        /// </summary>
        public HeartMess(Action<HeartMess> callBack) => CallBack = callBack;
        public Action<HeartMess> CallBack { get; }
        public DateTime LastBeat { get; set; }
    }

    public class WirelesInformation
    {
        public WirelesInformation(Action<WirelesInformation> callBack) => CallBack = callBack;
        public Action<WirelesInformation> CallBack { get; }
    }

    public static class MCommandCallBack
    {
        public static void DeviceStartUpEvent(DevMess mess) => mess.DevState = Enum_DEVSTATE.Connect;
        /// <summary>
        /// Stamps the local time the beat was handled into LastBeat.
        /// </summary>
        public static void DeviceHeartEvent(HeartMess heart) => heart.LastBeat = DateTime.Now;
        public static void DeviceGetWirelessInfoEvent(WirelesInformation info) { }
    }

    /// <summary>
    /// Device commands of the device menu, queued on the device's link.
    /// </summary>
    public class MCommand
    {
        public static MCommand Instance { get; } = new MCommand();

        /// <summary>
        /// One registration record per end point; a later registration from the same end point
        /// replaces the earlier one.
        /// </summary>
        public ConcurrentDictionary<EndPoint, DevMess> RegisterLinks { get; } = new ConcurrentDictionary<EndPoint, DevMess>();
        public ConcurrentDictionary<string, HeartMess> Hearts { get; } = new ConcurrentDictionary<string, HeartMess>();

        /// <summary>
        /// A null end point registers nothing; either way the returned task is already complete.
        /// </summary>
        public Task AddProdianceDevRegisterMessLink(EndPoint endPoint, DevMess mess, Action<DevMess> callBack)
        {
            if (endPoint != null)
                RegisterLinks[endPoint] = mess;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Keeps the latest heartbeat record per model GUID; a null GUID is ignored.
        /// </summary>
        public void DeviceHeartPacket(string modelGuid, IPEndPoint endPoint, HeartMess heart, Action<HeartMess> callBack)
        {
            if (modelGuid != null)
                Hearts[modelGuid] = heart;
        }

        /// <summary>
        /// Asks the device at the end point for its information block.
        /// </summary>
        public Task ModelReadRegister(string modelGuid, Enum_DEVSTATE state, ushort[] registers, EndPoint endPoint, object arg, ushort count)
        {
            // Finds the device by model GUID among the related-info records, then finds its link
            // by the record's IP. The broadcast frame is queued on that link's connection key only
            // when the record, its IP and the link all exist; otherwise nothing is sent and no
            // error is raised. The returned task is complete whether or not the frame has gone
            // out.
            DevRelatedInfo rel = DevOperateRelevantMethod.Instance.DevRelatedList.Values.FirstOrDefault(item => item.ModelGuid == modelGuid);
            if (rel?.Ip != null && DevOperateRelevantMethod.Instance.ClientConnectCollection.TryGetValue(rel.Ip, out DevConnection link))
                DevOperateRelevantMethod.Instance.DevConn.SendFrameAdd(link.Conn._key, DataAnalysis.Broadcast());
            return Task.CompletedTask;
        }

        public Task<(Enum_DataState state, object mess)> PalsarWriteRegisterWithResult(string[] guids, ModeRegisterEnum register, string value, string role, string path, Action<object, Enum_DataState> callBack)
        {
            // Fail for a null or empty path, Success otherwise. The callback gets a null message
            // and that state synchronously, and the returned task already holds the same pair.
            Enum_DataState state = string.IsNullOrEmpty(path) ? Enum_DataState.Fail : Enum_DataState.Success;
            callBack?.Invoke(null, state);
            return Task.FromResult((state, (object)null));
        }

        public void CancleRecallIDReapetedSend(string guid)
        {
        }
    }

    public class DeviceParam
    {
        private static readonly DeviceParam _instance = new DeviceParam();
        public static DeviceParam GetInstance() => _instance;

        /// <summary>
        /// Requests every register in the device's parameter table, with count ushort.MaxValue, and
        /// doesn't await the returned task. A null rel throws NullReferenceException here.
        /// </summary>
        public void ReqDeviceParam(DevRelatedInfo rel) => MCommand.Instance.ModelReadRegister(rel.ModelGuid, rel.State, rel.DevBaseMode.ParmValue.Keys.ToArray(), null, null, ushort.MaxValue);
    }

    public class AppProjectRelevantMethod
    {
        public static AppProjectRelevantMethod Instance { get; } = new AppProjectRelevantMethod();

        /// <summary>
        /// Any exception GetConnection raises surfaces to the caller awaiting this task.
        /// </summary>
        public async Task ExecuteConnectDevice(DevRelatedInfo rel) => await DevOperateRelevantMethod.Instance.GetConnection(rel.Ip);
    }

    public class NetUtils
    {
        /// <summary>
        /// The PC's address: the address setting when one is set, else AppHelper's host address
        /// (of the first interface that is up).
        /// </summary>
        public Tuple<string, string> GetPcEthInfo()
        {
            if (NetDeviceScanner.PcAddress != null)
                return Tuple.Create(NetDeviceScanner.PcAddress, "loopback");
            AppHelper.NetworkInfo info = null;
            AppHelper.NetworkHelper.GetHostIP(ref info);
            return Tuple.Create(info.IP ?? "0.0.0.0", string.Empty);
        }
    }

    /// <summary>
    /// Network search of the device menu: the 004 CH9121 search, each found device handed on.
    /// </summary>
    public class NetDeviceScanner
    {
        private static readonly NetDeviceScanner _instance = new NetDeviceScanner();
        public static NetDeviceScanner GetInstance() => _instance;

        /// <summary>
        /// The PC address to use instead of the first interface's (a setting).
        /// </summary>
        public static string PcAddress { get; set; }

        public NetUtils Utils { get; } = new NetUtils();

        private ScanNetDevice _scan;

        /// <summary>
        /// Each call builds a new scanner, subscribes found to its device events and starts a TCP
        /// scan. found is then called for each device record the scanner raises.
        /// </summary>
        public void Start(Action<NetDev> found)
        {
            _scan = new ScanNetDevice();
            _scan.GetNetDeviceParaEvents += found;
            _scan.Scan(PeltaNix.Model.ConnType.Tcp);
        }

        /// <summary>
        /// Disposes and drops the scanner, so calling Stop twice, or before Start, does nothing.
        /// </summary>
        public void Stop()
        {
            _scan?.Dispose();
            _scan = null;
        }
    }

    /// <summary>
    /// What the device menu reads of a found device beside the CH9121 record.
    /// </summary>
    public class UpdatePar
    {
        /// <summary>
        /// Defaults: a found device reads as Success and in the Search work state.
        /// </summary>
        public Enum_DataState DataState { get; set; } = Enum_DataState.Success;
        public Enum_DEVSTATE DeviceWorkState { get; set; } = Enum_DEVSTATE.Search;
    }

    public static class MenuCollectionExtensions
    {
        /// <summary>
        /// Walks a snapshot taken with ToList, so the action may add to or remove from the source
        /// without breaking the loop. Items added during the walk are not visited.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items.ToList())
                action(item);
        }

        /// <summary>
        /// The parts joined with dots (an address prefix).
        /// </summary>
        public static string Combine(this IEnumerable<string> parts) => string.Join(".", parts);
    }

    public class ProjectInfo
    {
        /// <summary>
        /// A fresh GUID string per instance unless one is assigned.
        /// </summary>
        public string PrjInfo_Guid { get; set; } = Guid.NewGuid().ToString();
    }

    public static class NetDevMenuExtensions
    {
        extension(NetDev dev)
        {
            // DHCP only when the device's IP type is AUTO; every other type reads as static.
            public ConnType ConnType => dev.ipType == NetDev.IPType.AUTO ? ConnType.ConnDHCP : ConnType.ConnStatic;
            // Each read builds a new object, and its production type is always Ordinary.
            public DevNetType NetType => new DevNetType { ProductionType = ProductionType.Ordinary };
            // The serial number is the MAC text.
            public string SN => dev.MAC;
            // Each read returns a new UpdatePar, so values set on the object from one read are
            // gone on the next.
            public UpdatePar UpdatePar => new UpdatePar();
            // Always 0.
            public byte DevOperationID => 0;
        }
    }
}
