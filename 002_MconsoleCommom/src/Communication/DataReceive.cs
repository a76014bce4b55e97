/*
 * Static, process-wide handling of received byte frames: it exposes notification hooks for other
 * code to subscribe to, case-insensitive tables that map parameter key strings to handler methods,
 * and shared receive state made of a thread-safe queue, a per-key dictionary of blocking
 * byte-array collections and several public flags. A frame is screened by isPassReceive, which
 * first needs the key to resolve through CSysMess.GetMessForGUID. It then needs the frame to be
 * long enough, FrameBuild to find its head at the given index, and the 16-bit value at head offset
 * 14 to be a declared CFunIndex. RestoreObject deserializes accepted bytes from a given offset
 * into an object, leaving the final four bytes out of the requested range, and RestoreNew does the
 * same on a freshly created object. Since every member is static, all callers and threads share
 * the same hooks, tables and state.
 */
using DevOperate;
using Mconsole.Commom.Communication.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using AppHelper;
using PeltaNix.Model;

namespace Mconsole.Commom.Communication
{
    public partial class DataReceive
    {
        /// <summary>
        /// Unlike the members declared with event, this is a plain public delegate field, as is
        /// ChannelAMPInfoChangedEvent. Any code can invoke it directly, and assigning with =
        /// replaces every existing subscriber, so subscribers should attach with +=. Invoking it
        /// while no handler is attached means calling a null delegate, so raisers need a null check
        /// such as ?.Invoke.
        /// </summary>
        public static Action<string> ChannelAMPParameterChangedEvent;

        public static Action<string> ChannelAMPInfoChangedEvent;

        /// <summary>
        /// From here on each member is a static event: only DataReceive can raise it, and outside
        /// code can only add or remove handlers. A subscribed handler keeps its target object
        /// reachable for the life of the process until it is removed with -=.
        /// </summary>
        public static event Action<string> ReadSignalPresenceEvent;

        public static event Action<string, ProCameraStatusRead> ReadCameraStatusEvent;

        public static event Action<string, ProCameraFunctionSet> ReadCameraSetEvent;

        public static event Action<string, ProCamTrackCommParamSet> ReadCamTrackCommParamSetEvent;

        public static event Action<string, ProAMPImpedance> ReadImpedanceEvent;

        /// <summary>
        /// Parameterless events such as this one, ReadSens, ResetPresetLockStatus, DeviceMark_Event
        /// and PairModeChangeEvent pass no data, so a handler learns only that the event fired.
        /// </summary>
        public static event Action ReadClipBypassList;

        public static event Action ReadSens;

        public static event Action<string> ALLimitResetEvent;

        public static event Action<string, SpeakPresetInfo> ReadSpkPresetEvent;

        public static event Action ResetPresetLockStatus;

        public static event Action DeviceMark_Event;

        public static event Action<string> SystemConfigEvent;

        /// <summary>
        /// RecEvents is also the delegate type of ModAddrEvents, PresetValidGet and
        /// ParamGetFinishEvent, so one handler method can serve any of the four, and changing that
        /// delegate's signature changes all of them at once.
        /// </summary>
        public static event RecEvents OnLineState;

        public static event RecEvents ModAddrEvents;

        /// <summary>
        /// AddDeviceEvents and InitiEvents share the NewEvents delegate type, so a handler written
        /// for one fits the other.
        /// </summary>
        public static event NewEvents AddDeviceEvents;

        public static event NewEvents InitiEvents;

        /// <summary>
        /// AckEvents is the delegate type of this event, of every event down to ReadStByActEvents,
        /// and of ReadAMPMagnification and PresentDeleteEvent. A change to AckEvents therefore
        /// reaches the subscribers of all of them.
        /// </summary>
        public static event AckEvents ReadWorkModeEvents;

        public static event AckEvents ReadGGainEvents;

        public static event AckEvents RecAckEvents;

        public static event AckEvents ReadPowerEvents;

        public static event AckEvents ReadCurrentEvents;

        public static event AckEvents ReadVoltageEvents;

        public static event AckEvents ReadPowerLimitEvents;

        public static event AckEvents ReadCurrentLimitEvents;

        public static event AckEvents ReadVoltageLimitEvents;

        public static event AckEvents ReadMainsEvents;

        public static event AckEvents ReadAMPFaultStaEvents;

        public static event AckEvents ReadStByActEvents;

        public static event FirGetEvents FirGetEvent;

        public static event FirGetDataEvents FirGetDataEvent;

        public static event ReadChannelGainEvents ReadChannelGain;

        public static event AckEvents ReadAMPMagnification;

        public static event AckEvents PresentDeleteEvent;

        public static event Action<string> PresetUpdateEvennt;

        public static event Action<int, string> DevExecutePresetEvennt;

        public static event VuEvents DspVuEvents;

        public static event TemperatureEvent RefreshTemperatureEvent;

        public static event ReadNameEvents ReadNameEvent;

        public static event ReadFactoryNameEvents ReadFactoryNameEvent;

        public static event ReadPasswordEvents ReadPasswordEvent;

        public static event RecEvents PresetValidGet;

        public static event RecEvents ParamGetFinishEvent;

        /// <summary>
        /// Both object-typed events pass an untyped payload, so handlers must test or cast it to
        /// the type they expect; a wrong cast fails inside the handler when the event is raised,
        /// not when it is subscribed.
        /// </summary>
        public static event Action<object> BroadcastEvent;

        public static event Action<object> DevWriteBackEvent;

        public static event Action<string, string> FIRReadEndEvent;

        /// <summary>
        /// The Action&lt;T, string&gt; events from here down put the typed value first and the
        /// string second. That is the reverse of ReadCameraStatusEvent and the other
        /// Action&lt;string, T&gt; events above, so each handler must match its own event's order.
        /// </summary>
        public static event Action<DevStatus, string> MeetingOnlineChangedEvent;

        public static event Action<WirelessHostInfo, string> WlHostInfoChangeEvent;

        public static event Action<AESModuleInfo, string> AESModuleChangeEvent;

        public static event Action<DevType, string> DevTypeChangeEvent;

        public static event Action<DevName, string> DevNameChangeEvent;

        public static event Action<MicRole, string> RoleChangeEvent;

        public static event Action<MicVersion, string> VersionChangeEvent;

        public static event Action<DevVol, string> VolChangeEvent;

        public static event Action<DevID, string> CodeChangeEvent;

        public static event Action<string> BatteryChangeEvent;

        public static event Action<string> MeetingSetChangeEvent;

        public static event Action<WirelessHostName, string> WLHostNameChangeEvent;

        public static event Action PairModeChangeEvent;

        public static event Action<string> WirelessHostPointChangeEvent;

        public static event Action<string> GroupCodeChangeEvent;

        public static event ReadCamTrackCommParamFunc ReadCamTrackCommParam;
        public static event ReadJointTestParamFunc ReadJointTestParam;

        public static event ReadCameraTrackMicFunc ReadCameraTrackMic;

        public static event ReadRemoteCtrlFunc ReadRemoteCtrl;

        public static event PresetLockEvents LockEvents;

        public static event DeviceLockGetStatusEvents DeviceLockGetStatus;

        public static event DeviceLockSetEvents DeviceLockSetAckEvents;

        public static event DeviceUnLockAckEvents DeviceUnLockAck;


        /// <summary>
        /// 单发模式处理数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="frame"></param>
        public static void WebReceiveData(string key, byte[] frame)
        {
        }

        /// <summary>
        /// 处理解包后的数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dict"></param>
        private static void DataProcessing(string key, Dictionary<string, object> dict)
        {
        }

        private static void SetDeviceId(string guid,Dictionary<string, object> dict)
        {
        }
        /// <summary>
        /// Maps a parameter key to its handler. With StringComparer.OrdinalIgnoreCase, "vu", "VU"
        /// and "Vu" all find SetVU, and keys are compared by character code without culture rules.
        /// The initializer uses the indexer rather than Add, so a new entry whose key differs from
        /// an existing one only by case silently replaces it instead of throwing during type
        /// initialization.
        /// </summary>
        private static readonly Dictionary<string, Action<DevParameter>> RuleMaps = new Dictionary<string, Action<DevParameter>>(StringComparer.OrdinalIgnoreCase)
        {
            ["userInfo"] = SetUsetInfo,
            ["CONFIGINFO"] = SetCONFIGINFO,
            ["panelLock"] = SetPanelLock,
            ["dantelink"] = SetDantelink,
            ["workMode"] = SetWorkMode,
            ["impdance"] = SetImpdance,
            ["ampStatus"] = SetAMPStatus,
            ["temperature"] = SetTemperature,
            ["ampSMath"] = SetAMPSMath,
            ["VIP"] = SetVIP,
            ["deviceStatus"] = SetDeviceStatus,
            ["GPIO"] = SetGPIO,
            ["speakerPresetValid"] = SetSpeakerPresetValid,
            ["speakerPresetInfo"] = SetSpeakerPresetInfo,
            ["speakerPresetChannelInfo"] = SetSpeakerPresetChannelInfo,
            ["channelStatus"] = SetSpeakerChannelStatus,
            ["channelLockEnable"] = SetSpeakerChannelLock,
            ["deviceInfo"] = SetDeviceInfo,
            ["deviceLink"] = SetDeviceLink,
            ["deviceLock"] = SetDeviceLock,
            ["devicePresetValid"] = SetDevicePresetValid,
            ["devicePresetName"] = SetDevicePresetName,
            ["startPreset"] = SetStartPreset,
            ["channelNames"] = SetChannelNames,
            ["gains"] = SetGains,
            ["mainGains"] = SetMainGains,
            ["gainLimit"] = GainLimit,
            ["PEQs"] = SetPEQs,
            ["HLPFs"] = SetHLPFs,
            ["DEQs"] = SetDEQs,
            ["delays"] = SetDelays,
            ["bypass"] = SetBypass,
            ["comps"] = SetComps,
            ["FIRNames"] = SetFIRNames,
            ["FIR"] = SetFIR,
            ["FIRParam"] = SetFIRParam,
            ["NGs"] = SetNGs,
            ["EXPANDERs"] = SetEXPANDERs,
            ["Limiters"] = SetLimiters,
            ["Mixer"] = SetMixer,
            ["finalOutputSelect"] = SetFinalOutputSelect,
            ["channelAMPImpedance"] = SetChannelAMPImpedance,
            ["channelAMPInfo"] = SetChannelAMPInfo,
            ["channelParam"] = SetChannelParam,
            ["outputMode"] = SetOutPutMode,
            ["sensitivityLevel"] = SetSensitivityLevel,
            ["vu"] = SetVU,
            ["testSignal"] = SetTestSignal,
            ["RELAYModel"] = SetRELAYModel,
            ["priorityInputSelect"] = SetPriorityInputSelect,
            ["INputModel"] = SetINputModel,
            ["wirelessHostInfo"] = SetWSI,
        };

        /// <summary>
        /// Each key here is also a key of RuleMaps but leads to a different handler, so the table a
        /// caller consults decides the action: "comps" reaches SetComp_Bypass here and SetComps in
        /// RuleMaps. The same case-insensitive matching and replace-on-duplicate rule apply.
        /// </summary>
        private static readonly Dictionary<string, Action<DevParameter>> BypassMap = new Dictionary<string, Action<DevParameter>>(StringComparer.OrdinalIgnoreCase)
        {
            ["NGs"] = SetNG_Bypass,
            ["EXPANDERs"] = SetEXPANDER_Bypass,
            ["comps"] = SetComp_Bypass,
            ["Limiters"] = SetLimit_Bypass,
            ["PEQs"] = SetPEQ_Bypass,
            ["FIRNames"] = SetFIR_Bypass,
        };

        /// <summary>
        /// Every key here is also in RuleMaps, and every key except "bypass" leads to a different
        /// handler: "gains" reaches SetGain here and SetGains there, while "bypass" reaches the
        /// same SetBypass through either table.
        /// </summary>
        private static readonly Dictionary<string, Action<DevParameter>> RuleMap = new Dictionary<string, Action<DevParameter>>(StringComparer.OrdinalIgnoreCase)
        {
            ["channelNames"] = SetChannelName,
            ["gains"] = SetGain,
            ["PEQs"] = SetPEQ,
            ["HLPFs"] = SetHLPF,
            ["DEQs"] = SetDEQ,
            ["delays"] = SetDelay,
            ["comps"] = SetComp,
            ["FIRNames"] = SetFIRName,
            ["bypass"] = SetBypass,
        };

        public static bool LogOperation = false;//是否记录Json操作

        public static bool isTesting = false;//是否测试接口

        public static bool isAppRunning = true;//标记判断程序是否能解析多余的通道数据

        /// <summary>
        /// async is only a contextual keyword in C#, so here it is an ordinary public bool field;
        /// its value has no bearing on the async methods in this class.
        /// </summary>
        public static bool async = false;

        public static bool isRecAck = false;

        /// <summary>
        /// ConcurrentQueue keeps first-in, first-out order and lets several threads enqueue and
        /// dequeue without an outside lock; TryDequeue on an empty queue returns false rather than
        /// blocking.
        /// </summary>
        private static ConcurrentQueue<ReceiveModel> DataRecievedList = new ConcurrentQueue<ReceiveModel>();

        /// <summary>
        /// 设置数据已经接收完毕数据
        /// </summary>
        /// <param name="value">IP</param>
        /// <param name="key"></param>
        private static void SetDataEnd(string value, string key)
        {
        }

        /// <summary>
        /// 设置频道名称。
        /// </summary>
        ///<param name="prop">json中的前缀文本</param>
        private static void SetChannelName(DevParameter param)
        {
        }

        /// <summary>
        /// 设置频道电平
        /// </summary>
        ///<param name="prop">json中的前缀文本</param>
        private static void SetGain(DevParameter param)
        {
        }

        /// <summary>
        /// 设置频道参数均衡
        /// </summary>
        ///<param name="prop">json中的前缀文本</param>
        private static void SetPEQ(DevParameter param)
        {
        }

        ///// <summary>
        ///// 设置频道高通均衡
        ///// </summary>
        ///// <param name="param"></param>
        private static void SetHLPF(DevParameter param)
        {
        }

        private static void SetDEQ(DevParameter param)
        {
        }

        ///// <summary>
        ///// 设置频道群延时
        ///// </summary>
        ///// <param name="param"></param>
        private static void SetDelay(DevParameter param)
        {
        }

        ///// <summary>
        ///// 设置频道动静调节
        ///// </summary>
        ///// <param name="param"></param>
        private static void SetComp(DevParameter param)
        {
        }

        /// <summary>
        /// 设置FIR名称
        /// </summary>
        ///<param name="prop">json中的前缀文本</param>
        private static void SetFIRName(DevParameter param)
        {
        }

        private static void SetUsetInfo(DevParameter param)
        {
        }

        private static void SetCONFIGINFO(DevParameter param)
        {
        }

        private static void SetPanelLock(DevParameter param)
        {
        }

        private static void SetDantelink(DevParameter param)
        {
        }

        private static void SetWorkMode(DevParameter param)
        {
        }

        private static void SetImpdance(DevParameter param)
        {
        }

        private static void SetAMPStatus(DevParameter param)
        {
        }

        private static void SetTemperature(DevParameter param)
        {
        }

        private static void SetAMPSMath(DevParameter param)
        {
        }

        private static void SetVIP(DevParameter param)
        {
        }

        private static void SetDeviceStatus(DevParameter param)
        {
        }

        private static void SetGPIO(DevParameter param)
        {
        }

        private static void SetDeviceInfo(DevParameter param)
        {
        }

        private static void SetDeviceLink(DevParameter param)
        {
        }

        private static void SetDeviceLock(DevParameter param)
        {
        }

        private static void SetWSI(DevParameter param)
        {
        }

        private static void SetSpeakerPresetValid(DevParameter param)
        {
        }

        private static void SetSpeakerPresetInfo(DevParameter param)
        {
        }

        private static void SetSpeakerPresetChannelInfo(DevParameter param)
        {
        }

        private static void SetSpeakerChannelStatus(DevParameter param)
        {
        }

        private static void SetSpeakerChannelLock(DevParameter param)
        {
        }

        private static void SetDevicePresetValid(DevParameter param)
        {
        }

        private static void SetDevicePresetName(DevParameter param)
        {
        }

        private static void SetStartPreset(DevParameter param)
        {
        }

        private static void SetChannelNames(DevParameter param)
        {
        }

        private static void SetGains(DevParameter param)
        {
        }

        private static void SetMainGains(DevParameter param)
        {
        }

        private static void GainLimit(DevParameter param)
        {
        }

        private static void SetDEQs(DevParameter param)
        {
        }

        private static void SetPEQs(DevParameter param)
        {
        }

        private static void SetHLPFs(DevParameter param)
        {
        }

        private static void SetDelays(DevParameter param)
        {
        }

        private static void SetComps(DevParameter param)
        {
        }

        private static void SetNGs(DevParameter param)
        {
        }

        private static void SetEXPANDERs(DevParameter param)
        {
        }

        private static void SetLimiters(DevParameter param)
        {
        }

        private static void SetVU(DevParameter param)
        {
        }

        private static void SetTestSignal(DevParameter param)
        {
        }

        private static void SetRELAYModel(DevParameter param)
        {
        }

        private static void SetPriorityInputSelect(DevParameter param)
        {
        }

        private static void SetINputModel(DevParameter param)
        {
        }

        private static void SetFIRNames(DevParameter param)
        {
        }

        private static void SetFIR(DevParameter param)
        {
        }

        private static void SetFIRParam(DevParameter param)
        {
        }

        private static void SetMixer(DevParameter param)
        {
        }

        private static void SetFinalOutputSelect(DevParameter param)
        {
        }

        private static void SetChannelAMPImpedance(DevParameter param)
        {
        }

        private static void SetChannelParam(DevParameter param)
        {
        }

        private static void SetChannelAMPInfo(DevParameter param)
        {
        }

        private static byte SenseIsEnable(object value, int index)
        {
            return (byte)0;
        }

        private static void NewImpedance(ChanImpedanceParam param, dynamic power, float impedance, bool IsFixedImpedance, dynamic isSelected)
        {
        }

        private static void SetOutPutMode(DevParameter param)
        {
        }

        private static void SetSensitivityLevel(DevParameter param)
        {
        }

        private static void SetBypass(DevParameter param)
        {
        }

        private static void SetNG_Bypass(DevParameter param)
        {
        }

        private static void SetEXPANDER_Bypass(DevParameter param)
        {
        }

        private static void SetLimit_Bypass(DevParameter param)
        {
        }

        private static void SetComp_Bypass(DevParameter param)
        {
        }

        private static void SetPEQ_Bypass(DevParameter param)
        {
        }

        private static void SetFIR_Bypass(DevParameter param)
        {
        }

        private static void ChannelOffetSetting(DevMess devMess, Dictionary<string, object> dict)
        {
        }

        public static bool _eable = true;

        private static void RestoreObject0<T>(T obj, byte[] frame, int offset)
        {
        }

        /// <summary>
        /// 开机经过此通道
        /// </summary>
        /// <param name="key"></param>
        /// <param name="frame"></param>
        public static void MReceiveData(string key, byte[] frame)
        {
        }

        /// <summary>
        /// 广播经过此通道
        /// </summary>
        /// <param name="key"></param>
        /// <param name="frame"></param>
        public static void WebReceiveData(string key, DataFrame frame)
        {
        }

        public static async Task ReceiveTask()
        {
        }

        public static async Task MReceiveDatas(string key, byte[] frame)
        {
        }

        /// <summary>
        /// 获取基础模式 
        /// </summary>
        /// <param name="bas"></param>
        /// <param name="mdindex"></param>
        /// <param name="frame"></param>
        public static int GetBaseMode(BaseMode bas, ref ushort mdindex, byte[] frame)
        {
            return default(int);
        }

        /// <summary>
        /// 通过序列化拆分FIR数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="frame"></param>
        /// <param name="offset"></param>
        private static void RestoreFIRData(FIRDataSet obj, byte[] frame, int offset)
        {
        }

        /// <summary>
        /// 通过序列化拆分预设数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="frame"></param>
        /// <param name="offset"></param>
        private static void RestoreSpkPresetData(DevRelatedInfo devRelatedInfo, DevMess dm, byte[] frame, int offset)
        {
        }

        /// <summary>
        /// 通过序列化拆分结构体
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="frame"></param>
        /// <param name="offset"></param>
        public static void RestoreObject<T>(T obj, byte[] frame, int offset)
        {
            // The count passed is frame.Length - offset - 4, so the last four bytes of frame lie
            // outside the requested range. For a 30-byte frame and offset 20 the count is 6,
            // covering frame[20] to frame[25]. The count turns negative when offset falls within
            // the last four bytes, so callers need offset + 4 <= frame.Length.
            byte[] res = FrameBuild.GetByteData(frame, offset, frame.Length - offset - 4);
            // index counts from the start of res rather than from the start of frame, which is why
            // it begins at zero. It is passed by ref so BytesToObject can move it as it reads, and
            // its final value is not used here.
            int index = 0;
            // obj is taken by value, so only a reference type T lets the caller see the filled
            // data; with a struct T any change stays in the method's local copy.
            ByteSerializeHelper.BytesToObject(res, obj, ref index);
        }

        public static void RestoreObject<T>(T obj, byte[] frame, int offset, int version)
        {
        }

        public static string getMemory(dynamic o)
        {
            return default(string);
        }

        /// <summary>
        /// Holds one BlockingCollection per key string. A BlockingCollection built without a
        /// backing collection uses a ConcurrentQueue, so items come out in arrival order. Its Take
        /// blocks the calling thread until an item arrives or CompleteAdding is called.
        /// </summary>
        public static ConcurrentDictionary<string, BlockingCollection<byte[]>> dictReceiveBuffer = new ConcurrentDictionary<string, BlockingCollection<byte[]>>();

        private static void RestoreArrayByte(ArrayByte arByte, byte[] frame, int m_offset)
        {
        }

        private static void RestoreArrayFloat(ArrayFloat arFloat, byte[] frame, int m_offset)
        {
        }

        private static void RestoreSignal(ProSignal_Presence signal, byte[] frame, int m_offset)
        {
        }

        private static void RestoreDspVu(ProDspVu Vu, byte[] frame, int m_offset)
        {
        }

        private static short RestoreDspVu(byte[] frame, int m_offset)
        {
            return (short)0;
        }

        private static void RestorePreset(DevMess dm, byte[] frame, int m_offset)
        {
        }

        private static void RestorePreset25Q64(DevRelatedInfo devRelated, DevMess dm, byte[] frame, int m_offset)
        {
        }

        private static void RestorePassword(ProPassword pwd, byte[] frame, int m_offset)
        {
        }

        private static void JudgeBits(uint flagbit, DevMess dm)
        {
        }

        private static void RestorePresetName(ProPresetSave r_presetNameGet, byte[] frame, int m_offset)
        {
        }

        private static uint RestorePresetName(DevMess dm, byte[] frame, int offset)
        {
            return default(uint);
        }

        private static void RestoreAudio(string key, ushort mdindex, byte[] frame, int offset)
        {
        }

        private static void RestoreInputPower(ProPhantomPower power, byte[] frame, int m_offset)
        {
        }

        private static void RestoreFeedBackLevel(ProFeedBackLevel feedback, byte[] frame, int m_offset)
        {
        }

        private static void RestoreFeedBack(ProFeedBack feedback, byte[] frame, int m_offset)
        {
        }

        private static void RestoreSwitch(ProSwitch Switch, byte[] frame, int m_offset)
        {
        }

        private static void RestoreGPIO(ProGPIO GPIO, byte[] frame, int m_offset)
        {
        }

        private static void RestoreAMP_V_I_P<T>(List<T> obj, byte[] frame, int offset)
        {
        }

        public static int CheckReceiveBuffer(byte[] checkBuffer, int buffSize)
        {
            return default(int);
        }

        /// <summary>
        /// 判断是否是系统能处理的数据
        /// </summary>
        /// <param name="key">接收键值</param>
        /// <param name="frame">接收数据帧</param>
        /// <param name="headIndex">帧头起始位</param>
        /// <param name="funIndex">系统处理索引</param>
        public static bool isPassReceive(string key, byte[] frame, int headIndex, out CFunIndex funIndex)
        {
            // An out parameter must be set on every path, so funIndex is first given the default
            // value. The && stops at a null result from CSysMess.GetMessForGUID and returns false
            // without examining the frame. When the lookup succeeds but the frame check fails,
            // funIndex keeps that default, because the inner overload writes it only on success.
            funIndex = default(CFunIndex);
            return CSysMess.GetMessForGUID(key) != null && isPassReceive(frame, headIndex, ref funIndex);
        }

        /// <summary>
        /// 判断是否是系统能处理的数据
        /// </summary>
        /// <param name="frame">接收数据帧</param>
        /// <param name="headIndex">帧头起始位</param>
        public static bool isPassReceive(byte[] frame, int headIndex)
        {
            return default(bool);
        }

        /// <summary>
        /// Applies three checks in order and returns true only if all pass. cFunIndex is written
        /// only on success, so after a false the caller's variable still holds what it held before.
        /// </summary>
        public static bool isPassReceive(byte[] frame, int headIndex, ref CFunIndex cFunIndex)
        {
            // The length test comes first, so the head search never runs on a buffer shorter than
            // headIndex + FrameBuild.HeadLength + 4 bytes; with headIndex 10 that is 14 +
            // HeadLength bytes. The frame is then accepted only if
            // FrameBuild.getHeadIndexForBuffer reports a head exactly at headIndex, and a head
            // found anywhere else counts as a rejection.
            if (frame.Length < headIndex + FrameBuild.HeadLength + 4 || FrameBuild.getHeadIndexForBuffer(frame, headIndex + 4, headIndex) != headIndex)
                return false;
            // The function code is the two bytes at headIndex + 14 and headIndex + 15, read with
            // BitConverter in the machine's byte order; on a little-endian machine the bytes 0x03,
            // 0x00 give 3. The cast to CFunIndex accepts any ushort, so it rejects nothing by
            // itself.
            CFunIndex fun = (CFunIndex)BitConverter.ToUInt16(frame, headIndex + 14);
            // Enum.IsDefined is true only for a value equal to a declared CFunIndex member, so any
            // other code makes the frame unacceptable and leaves cFunIndex untouched.
            if (!Enum.IsDefined(typeof(CFunIndex), fun))
                return false;
            cFunIndex = fun;
            return true;
        }

        public static bool Boost = false;//用来确认前面是否有数据没解析成功

        private static int RecAckTimes = 0;

        /// <summary>
        /// Declared async void, so a caller cannot await its completion or catch an exception it
        /// throws after its first await; such an exception surfaces on the captured synchronization
        /// context or the thread pool instead.
        /// </summary>
        public static async void ProcessData(string key)
        {
        }

        private static int UnpackTheBuffer(string key, byte[] buffer, byte[] cache, int cacheLength)
        {
            return default(int);
        }

        private static void ProcessFrame(string key, byte[] cache, int start, int length)
        {
        }

        private static int ProcessRemainingData(string key, byte[] cache, int start, int cacheLength)
        {
            return 0;
        }

        /// <summary>
        /// 新建一个块并以帧数据填充
        /// </summary>
        private static T RestoreNew<T>(byte[] frame, int offset) where T : new()
        {
            // The new() constraint makes a fresh instance for each call, so no value from an
            // earlier frame carries into the result, unlike RestoreObject on a reused object.
            T obj = new T();
            // Filled through RestoreObject, so the same byte range and the offset + 4 <=
            // frame.Length precondition apply; T here is usually a class, because a struct would
            // be filled only in RestoreObject's copy.
            RestoreObject(obj, frame, offset);
            return obj;
        }

        private static void ProcessCacheData(string key, byte[] buffer)
        {
        }

        public static void RecAck(string key)
        {
        }

        private static void checkAck(Ack ack, string ip, string key, byte[] frame)
        {
        }
    }
}
