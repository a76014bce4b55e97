/*
 * Keeps application-wide device-control state as static members: per-device dictionaries keyed by
 * a GUID string, protocol lookup tables keyed by uint, loaded data tables and lists, and settings
 * flags. A device is registered by storing entries under one key in GuidAndMess, GuidAndDevRel,
 * DevPartForGUID and, through AddGuidAndIP, GuidAndIP and DevConnMapping, and RemoveGuidParam
 * drops all of these except GuidAndIP. The selected device is held as the pair CurGUID and
 * CurDevRel, whose setters keep each other in step, and CurInterface, Connected and Err are read
 * through CurDevRel. The per-device and uint-keyed maps are ConcurrentDictionary, but the Lists,
 * DataTables and ProInterface are plain collections, and every property setter replaces the whole
 * collection instead of merging into it.
 */
using System.Collections;
using System.Data;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System;
using System.Windows.Threading;
using AppHelper;
using Newtonsoft.Json.Linq;
using System.Globalization;
using System.Windows;

namespace DevOperate
{
    /// <summary>
    /// Has no instance members, so all callers share one copy of every value through the type
    /// itself.
    /// </summary>
    public class CSysMess
    {
        #region 设备连接部分

        public static event Action<string, DevRelatedInfo, DevMess> CurDeviceChanged;
        public static event Action<string, DevRelatedInfo, DevMess> CurDMChanged;
        public static event Action CurLanguageChanged;
        public static bool IsTestRunTime = false;
        public static bool isTesting = false;
        public static bool sleepTest= false;
        public static string companyName = "";
        public static ArrayList HostIPs = new ArrayList();
        public static ArrayList MACs = new ArrayList();
        public static string app_Startup_Path = "";
        public static LinkMode LinkMode = LinkMode.None;
        /// <summary>
        /// Expression-bodied with a constant, so it returns true on every read and has no setter.
        /// </summary>
        public static bool IsNetEdition => true;
        public static CultureInfo dbCultureInfo = new CultureInfo("zh-CN");
        /// <summary>
        /// CurrentCulture is read once, when the class is first initialised, so a later change of
        /// the thread's culture shows up here only if this field is assigned again.
        /// </summary>
        public static CultureInfo nowCultureInfo = CultureInfo.CurrentCulture;
        //分组信息列表
        private static ConcurrentBag<DevLinkGroup> _groupList = new ConcurrentBag<DevLinkGroup>();
        /// <summary>
        /// A ConcurrentBag has no order and no key, so the same group can be added twice and a
        /// single group cannot be removed by value.
        /// </summary>
        public static ConcurrentBag<DevLinkGroup> GroupList { get => _groupList; set => _groupList = value; }

        private static ConcurrentDictionary<string, DevRelatedInfo> _guidAndDevRel = new ConcurrentDictionary<string, DevRelatedInfo>();
        public static ConcurrentDictionary<string, DevRelatedInfo> GuidAndDevRel {
            get
            {
                return _guidAndDevRel;
            }
            set { _guidAndDevRel = value; }
        }
        private static ConcurrentDictionary<string, DevMess> _guidAndMess = new ConcurrentDictionary<string, DevMess>();
        public static ConcurrentDictionary<string, DevMess> GuidAndMess
        {
            get
            {
                return _guidAndMess;
            }
            set { _guidAndMess = value; }
        }
        /// <summary>
        /// Returns null for a null or empty guid and for a key that is not registered, so callers
        /// must check the result before use.
        /// </summary>
        public static DevMess GetMessForGUID(string guid)
        {
             if(!string.IsNullOrEmpty(guid) && CSysMess.GuidAndMess.ContainsKey(guid))
                      return CSysMess.GuidAndMess[guid];
             else return null;
        }
        /// <summary>
        /// Unlike GetMessForGUID, only null is rejected here; an empty string is looked up like any
        /// other key and normally yields null.
        /// </summary>
        public static DevRelatedInfo GetDevRelatedInfoForGUID(string guid)
        {
            if (guid != null && CSysMess.GuidAndDevRel.ContainsKey(guid)) return CSysMess.GuidAndDevRel[guid];
            else return null;
        }

        private static ConcurrentDictionary<string, string> _guidAndIP = new ConcurrentDictionary<string, string>();
        public static ConcurrentDictionary<string, string> GuidAndIP
        {
            get { return _guidAndIP; }
            set { _guidAndIP = value; }
        }
        private static ConcurrentDictionary<string, ConnInfo> _devConnMapping = new ConcurrentDictionary<string, ConnInfo>();
        public static ConcurrentDictionary<string, ConnInfo> DevConnMapping {
            get { return _devConnMapping; }
            set { _devConnMapping = value; }
        }
        /// <summary>
        /// Both maps are written by indexer, so calling again with the same guid overwrites the IP
        /// and replaces the ConnInfo with a new instance built from the new values.
        /// </summary>
        public static void AddGuidAndIP(string guid,string ip)
        {
            CSysMess.GuidAndIP[guid] = ip;
            DevConnMapping[guid] = new ConnInfo(guid,ip);
        }
        private static ConcurrentDictionary<string, DevPartModel> _devPartModel = new ConcurrentDictionary<string, DevPartModel>();
        public static ConcurrentDictionary<string, DevPartModel> DevPartForGUID
        {
            get { return _devPartModel; }
            set { _devPartModel = value; }
        }
        /// <summary>
        /// There is no null check, so a null guid reaches ConcurrentDictionary.ContainsKey, which
        /// throws ArgumentNullException; an unknown key returns null.
        /// </summary>
        public static DevPartModel GetDevPartForGUID(string guid)
        {
            if (CSysMess.DevPartForGUID.ContainsKey(guid)) return CSysMess.DevPartForGUID[guid];
            else return null;
        }
        /// <summary>
        /// Independent of CurGUID and CurDevRel: setting it changes neither of them, and selecting
        /// another device does not update it.
        /// </summary>
        private static DevMess _curMess;
        public static DevMess CurMess {
            get { return _curMess; }
            set { _curMess = value; }
        }

        /// <summary>
        /// TryRemove does nothing for a key that is absent, so this can be called for a guid that
        /// was never fully registered. GuidAndIP is not cleared, so the removed guid's IP stays
        /// there and NewGuid still treats that key as taken.
        /// </summary>
        public static void RemoveGuidParam(string guid)
        {
            CSysMess.GuidAndMess.TryRemove(guid, out _);
            CSysMess.GuidAndDevRel.TryRemove(guid, out _);
            CSysMess.DevPartForGUID.TryRemove(guid, out _);
            DevConnMapping.TryRemove(guid, out _);
        }

        /// <summary>
        /// Builds a GUID in "N" format, which is 32 hex digits without hyphens, and retries until
        /// the string is not a key in GuidAndMess, GuidAndDevRel or GuidAndIP. Each hit sets
        /// iscontains back to true, and continue jumps to the while test, so a fresh GUID is drawn.
        /// The key is not reserved, so the caller has to store it in the maps itself.
        /// </summary>
        public static string NewGuid()
        {
            Guid guid;
            string keystr;
            bool iscontains = true;
            do {
                guid = Guid.NewGuid();
                keystr = guid.ToString("N");
                if (iscontains)
                {
                    iscontains = false;

                    if (CSysMess.GuidAndMess.ContainsKey(keystr))
                    {
                        iscontains = true;
                        continue;
                    }
                    if (CSysMess.GuidAndDevRel.ContainsKey(keystr))
                    {
                        iscontains = true;
                        continue;
                    }
                    if (CSysMess.GuidAndIP.ContainsKey(keystr))
                    {
                        iscontains = true;
                        continue;
                    }
                }
            } while (iscontains);
            return keystr;
        }
        #endregion

        #region 协议相关

        /// <summary>
        /// The outer key is a uint, and each value is a plain Dictionary, so only the outer level
        /// is safe for concurrent writers.
        /// </summary>
        private static ConcurrentDictionary<uint, Dictionary<uint, string>> _moduleNameDt = new ConcurrentDictionary<uint, Dictionary<uint, string>>();
        public static ConcurrentDictionary<uint, Dictionary<uint, string>> ModuleNameDt
        {
            get { return _moduleNameDt; }
            set { _moduleNameDt = value; }
        }
        private static ConcurrentDictionary<uint, Dictionary<uint, string>> _moduleChannelDt = new ConcurrentDictionary<uint, Dictionary<uint, string>>();
        public static ConcurrentDictionary<uint, Dictionary<uint, string>> ModuleChannelDt
        {
            get { return _moduleChannelDt; }
            set { _moduleChannelDt = value; }
        }
        private static ConcurrentDictionary<uint, List<ModIndexModel>> _moduleMap = new ConcurrentDictionary<uint, List<ModIndexModel>>();
        public static ConcurrentDictionary<uint, List<ModIndexModel>> ModuleMap
        {
            get { return _moduleMap; }
            set { _moduleMap = value; }
        }
        private static ConcurrentDictionary<uint, List<ParamModel>> _paramMap = new ConcurrentDictionary<uint, List<ParamModel>>();
        public static ConcurrentDictionary<uint, List<ParamModel>> ParamsMap
        {
            get { return _paramMap; }
            set { _paramMap = value; }
        }
        private static ConcurrentDictionary<string, SystemConfig_DB> _systemCfgMap = new ConcurrentDictionary<string, SystemConfig_DB>();
        public static ConcurrentDictionary<string, SystemConfig_DB> SystemCfgMaping
        {
            get { return _systemCfgMap; }
            set { _systemCfgMap = value; }
        }
        /// <summary>
        /// A plain List, so adding while another thread enumerates it throws
        /// InvalidOperationException.
        /// </summary>
        private static List<DeviceModel> _devList = new List<DeviceModel>();
        public static List<DeviceModel> DevList
        {
            get { return _devList; }
            set { _devList = value; }
        }

        private static DataTable _controlDt = new DataTable();
        public static DataTable ControlDt { get => _controlDt; set => _controlDt = value; }

        private static DataTable _GPIODt = new DataTable();
        public static DataTable GPIODt { get => _GPIODt; set => _GPIODt = value; }

        private static List<TypeModel> _itemTypeList=new List<TypeModel>();

        public static List<TypeModel> ItemTypeList { get => _itemTypeList; set => _itemTypeList = value; }

        /// <summary>
        /// A plain Dictionary keyed by uint, unlike the concurrent maps around it.
        /// </summary>
        private static Dictionary<uint, DevInterface> _proInterface = new Dictionary<uint, DevInterface>();

        /// <summary>
        /// Derived from CurDevRel and never stored, so it is null whenever no device is selected,
        /// and it follows at once when the selection changes.
        /// </summary>
        public static DevInterface CurInterface
        {
            get
            {
                if (CurDevRel == null) return null;
                else return CurDevRel.CtrlInterface;
            }
        }

        public static Dictionary<uint, DevInterface> ProInterface { get => _proInterface; set => _proInterface = value; }

        #endregion

        #region 设备
        /// <summary>
        /// A public field rather than a property, so it can be swapped for another instance with no
        /// notice to readers.
        /// </summary>
        public static SysCfigParam CfigParam = new SysCfigParam(); //系统设置参数
        private static DevRelatedInfo _curDevRel=null;
        /// <summary>
        /// Selects the current device by object; together with CurGUID it forms one selection that
        /// either setter updates.
        /// </summary>
        public static DevRelatedInfo CurDevRel {
            get { return _curDevRel; }
            set
            {
                _curDevRel = value;
                // Writes the GUID backing field directly rather than the CurGUID property, so the
                // two setters never call each other. A null value, or one without a GUID, leaves
                // CurGUID as "".
                _curGUID =value?.guid?? "";
            }
        }
        /// <summary>
        /// Looks up CurGUID again and assigns the result, which picks up a DevRelatedInfo replaced
        /// under the same key. If the key was removed, CurDevRel becomes null and, through its
        /// setter, CurGUID is reset to "".
        /// </summary>
        public static void CurMessChange()
        {
            CurDevRel= GetDevRelatedInfoForGUID(CSysMess.CurGUID);
        }
        private static string _curGUID = "";
        /// <summary>
        /// Keeps whatever string is given even when the lookup fails. For example, setting "abc"
        /// when no device is registered under that key leaves CurGUID "abc" with CurDevRel null,
        /// and a later CurMessChange turns CurGUID into "".
        /// </summary>
        public static string CurGUID {
            get { return _curGUID; }
            set
            {
                _curGUID = value;
                _curDevRel = GetDevRelatedInfoForGUID(_curGUID);
            }
        }
        public static string Port { get; set; }
        public static int BaudRate { get; set; }

        /// <summary>
        /// Returns false when no device is selected or the device has no control interface;
        /// otherwise it reports the interface's own IsConnect.
        /// </summary>
        public static bool Connected
        {
            get {
                if (CurInterface != null)
                {
                    return CurInterface.IsConnect;
                }
                else return false;
            }
        }
        #endregion

        #region systemset
        /// <summary>
        /// 预留锁结构体
        /// </summary>
        private static PresetLockStatu _presetLockStatus = new PresetLockStatu();
        public static PresetLockStatu PresetLockStatus
        {
            get { return _presetLockStatus; }
            set { _presetLockStatus = value; }
        }
        //项目模式
        public static int ProMode { get; set; } = 0;
        //当前数据是否已保存
        private static bool _saved = true;
        /// <summary>
        /// Starts as true, so the state counts as saved until code sets it to false.
        /// </summary>
        public static bool Saved
        {
            get { return _saved; }
            set { _saved = value; }
        }
        //是否新增
        private static bool _isAddNew = true;
        public static bool IsAddNew
        {
            get { return _isAddNew; }
            set { _isAddNew = value; }
        }
        private static bool _isEditAddr = true;
        public static bool IsEditAddr
        {
            get { return _isEditAddr; }
            set { _isEditAddr = value; }
        }
        private static bool _isConnecting = true;
        /// <summary>
        /// Starts as true before any connection attempt; callers set it themselves, as nothing in
        /// this class changes it.
        /// </summary>
        public static bool IsConnecting
        {
            get { return _isConnecting; }
            set { _isConnecting = value; }
        }
        private static bool _isReadVu = true;
        public static bool IsReadVu
        {
            get { return _isReadVu; }
            set { _isReadVu = value; }
        }
        private static string _savePath;
        public static string SavePath
        {
            get { return _savePath; }
            set { _savePath = value; }
        }
        /// <summary>
        /// 软件版本
        /// </summary>
        private static string _ver;
        public static string Ver
        {
            get { return _ver; }
            set { _ver = value; }
        }
        /// <summary>
        /// 修改日期
        /// </summary>
        private static string _verDate;
        public static string VerDate
        {
            get { return _verDate; }
            set { _verDate = value; }
        }
        /// <summary>
        /// Starts empty; the getter returns the field unchanged and applies no default language.
        /// </summary>
        private static string sysLang = "";
        public static string SysLang
        {
            get { return sysLang; }
            set { sysLang = value; }
        }

        private static SystemSet _systemSet = new SystemSet();
        public static SystemSet SystemSet
        {
            get => _systemSet;
            set => _systemSet = value;
        }
        
        private static DataTable _DevCFunDt = new DataTable();                          //功能数据表
        /// <summary>
        /// Starts as an empty DataTable with no columns, so column lookups fail until a loaded
        /// table is assigned.
        /// </summary>
        public static DataTable DevCFunDt { get => _DevCFunDt; set => _DevCFunDt = value; }
        private static List<DevCFunModel> _DevCFun= new List<DevCFunModel>();                     //功能索引列表
        public static List<DevCFunModel> DevCFunList { get => _DevCFun; set => _DevCFun = value; }
        private static ConcurrentDictionary<uint, List<FunIndex_DB>> _funMap = new ConcurrentDictionary<uint, List<FunIndex_DB>>();
        public static ConcurrentDictionary<uint, List<FunIndex_DB>> FunIndexMap
        {
            get => _funMap;
            set => _funMap = value;
        }
        private static List<ChannelLinkParameter> _channelMainMenuList = new List<ChannelLinkParameter>();
        /// <summary>
        /// DevChannelLinkList is backed by _channelMainMenuList; ChannelLinkMap holds the same
        /// element type grouped under uint keys.
        /// </summary>
        public static List<ChannelLinkParameter> DevChannelLinkList { get => _channelMainMenuList; set => _channelMainMenuList = value; }
        private static ConcurrentDictionary<uint,List<ChannelLinkParameter>> _channelMap = new ConcurrentDictionary<uint, List<ChannelLinkParameter>>();
        public static ConcurrentDictionary<uint, List<ChannelLinkParameter>> ChannelLinkMap
        {
            get => _channelMap;
            set => _channelMap = value;
        }

        private static List<ChannelFunction> _channelFunctionMainMenuList = new List<ChannelFunction>();
        public static List<ChannelFunction> DevChannelFunctionList { get => _channelFunctionMainMenuList; set => _channelFunctionMainMenuList = value; }
        private static ConcurrentDictionary<uint, List<ChannelFunction>> _channelFunctionMap = new ConcurrentDictionary<uint, List<ChannelFunction>>();
        public static ConcurrentDictionary<uint, List<ChannelFunction>> ChannelFunctionMap
        {
            get => _channelFunctionMap;
            set => _channelFunctionMap = value;
        }

        private static List<MeetingParameters> _meetingMainMenuList= new List<MeetingParameters>();
        public static List<MeetingParameters> DevMeetingMenuList { get => _meetingMainMenuList; set => _meetingMainMenuList = value; }

        private static bool _isAdmin = false;
        public static bool IsAdmin
        {
            get { return _isAdmin; }
            set { _isAdmin = value; }
        }
        private static string _dbConnectingStatu = string.Empty;
        public static string DBConnecting
        {
            get { return _dbConnectingStatu; }
            set { _dbConnectingStatu = value; }
        }
        private static DbOleCtrl _db = null;
        /// <summary>
        /// 本地数据库控制
        /// </summary>
        public static DbOleCtrl DB
        {
            get { return _db; }
            set { _db = value; }
        }
        private static SqliteCtrl _sqliteDB = null;
        /// <summary>
        /// 本地数据SQLite库
        /// </summary>
        public static SqliteCtrl SQLiteDB
        {
            get { return _sqliteDB; }
            set { _sqliteDB = value; }
        }
        /// <summary>
        /// With no current device it returns a new empty dictionary on each read, so entries added
        /// to it are lost. With a device selected it returns CurDevRel.Err itself, so changes go
        /// into that device's error table.
        /// </summary>
        public static Dictionary<uint,string> Err
        {
            get {
                if (CurDevRel == null) return new Dictionary<uint, string>();
                return CurDevRel.Err;
            }
        }
        /// <summary>
        /// Backed by _eqPresetCount, which starts at 40; nothing here checks the range of a new
        /// value.
        /// </summary>
        public static int EqPresetCount
        {
            get { return _eqPresetCount; }
            set { _eqPresetCount = value; }
        }
        private static int _eqPresetCount = 40;
        private static bool _offline = false;
        /// <summary>
        /// Starts as false; the flag is only stored, and nothing in this class reads it.
        /// </summary>
        public static bool Offline
        {
            get { return _offline; }
            set { _offline=value; }
        }
        #endregion
    }

}
