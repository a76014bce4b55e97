using Calvonia.Modules.Models;
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models;
using Mconsole.Services;
using Prism.Commands;
using Mconsole.Commom.MVVM;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.NetworkInformation;
using Mconsole.Modules.MVVM;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Modules.ViewModels;

/// <summary>
/// The device menu's construction, state and the helpers its handlers call.
/// </summary>
public partial class DeviceMenuViewModel
{
    private readonly IContainerProvider _container;
    private readonly IDialogService _dialogService;

    public DeviceMenuViewModel(IContainerProvider container, IDialogService dialogService)
    {
        _container = container;
        _dialogService = dialogService;
        DeviceList = new ObservableCollection<DeviceMenuModel>();
        HomeList = new ObservableCollection<HomeModel>();
        HomeParam = new HomeParamModel();
        SelectHome = new HomeModel { Guid = Guid.NewGuid().ToString() };
        HomePageGuid = SelectHome.Guid;
        SelectCoommand = new DelegateCommand<DeviceMenuModel>(model => { Select_Action(model); Navigate(model); });
        DeleteCommand = new DelegateCommand<DeviceMenuModel>(DeleteDevice);
        ConnectCommand = new DelegateCommand<DeviceMenuModel>(ConnectDevice_Click);
        MuteCommand = new DelegateCommand<DeviceMenuModel>(Muute_Click);
        UpdataIPCommand = new DelegateCommand<DeviceMenuModel>(Updata_Click);
        ImportParamCommand = new DelegateCommand<DeviceMenuModel>(model => _dialogService.ShowDialog("BackupView", new DialogParameters { { "DeviceInfo", model } }, null));
        ExportParamCommand = new DelegateCommand<DeviceMenuModel>(model => _dialogService.ShowDialog("BackupView", new DialogParameters { { "DeviceInfo", model } }, null));
        UpgradeCommand = new DelegateCommand<DeviceMenuModel>(model => _dialogService.ShowDialog("FirmwareUpgradeView", new DialogParameters { { "DeviceInfo", model } }, null));
        AddDeviceCommand = new DelegateCommand(AddNetDevice_Click);
        OpenWebServiceCommad = new AsyncCommand<DeviceMenuModel>(ExecuteOpenWebServiceCommad);
        LocationActionCommand = new DelegateCommand<DeviceMenuModel>(Navigate);
        DeleteDeviceCommand = new DelegateCommand(DeleteDeviceALL_Click);
        SettingCommand = new DelegateCommand(() => _dialogService.ShowDialog("VirtualDeviecView", new DialogParameters(), r => ShowVirtualDevices()));
        RefreshALLCommand = new DelegateCommand(AddNetDevice_Click);
        GroupCommand = new DelegateCommand(ExecuteGroupCommand);
        GainCommand = new DelegateCommand<object>(ExecuteGainCommand);
        FunctionCommand = new DelegateCommand<DeviceMenuModel>(ExecuteFunctionCommand);
        NetworkChange.NetworkAddressChanged += PC_IP_Update_Event;
        PC_IP_Update_Event(this, EventArgs.Empty);
    }

    /// <summary>
    /// 群控功能命令
    /// </summary>
    public DelegateCommand<DeviceMenuModel> FunctionCommand { get; }

    public DevOperateRelevantMethod DevOperateRelevantMethod { get; set; }
    /// <summary>
    /// Run after a group command has gone to its devices.
    /// </summary>
    private Action success;
    public bool IsConnectDevice { get; set; }
    public string ReScanDevice_NetIPAddr { get; set; }
    public DevRelatedInfo TargetDev { get; set; }
    public string HomePageGuid { get; set; }
    public int ForeColor { get; set; }
    public bool IsProjectLoad { get; set; }
    public bool DisableDeviceFunc { get; set; }
    public string ErrorHeader { get; set; } = "Error";
    public string ORIGINROLE { get; set; } = "APP";
    public NetDeviceScanner CurrentSearchDev { get; set; }
    public ConcurrentDictionary<string, bool> ProjectParamGetFinish { get; } = new ConcurrentDictionary<string, bool>();
    public ConcurrentDictionary<string, NetDev> NeedHandleIps { get; } = new ConcurrentDictionary<string, NetDev>();
    public ConcurrentDictionary<string, NetDev> UpgradingDevices { get; } = new ConcurrentDictionary<string, NetDev>();
    public ConcurrentDictionary<string, DevRelatedInfo> NeedAddDetails { get; } = new ConcurrentDictionary<string, DevRelatedInfo>();
    public Dictionary<int, string> LANG_CODE { get; } = new Dictionary<int, string> { { 0, "Combo_Application_Title" } };
    private int cur_lang_cooe;

    /// <summary>
    /// The menu's devices (the list the view shows).
    /// </summary>
    public ObservableCollection<DeviceMenuModel> DevMenu => DeviceList;

    /// <summary>
    /// The home pages that hold devices.
    /// </summary>
    public IEnumerable<string> ItemSource => DeviceList.Select(item => item.HomePageGuid).Append(HomePageGuid).Where(item => item != null).Distinct().ToList();

    public Dictionary<string, List<DeviceMenuModel>> HomeDeviceCountDico => DeviceList.GroupBy(item => item.HomePageGuid ?? string.Empty).ToDictionary(item => item.Key, item => item.ToList());

    /// <summary>
    /// Devices of each home page by MAC and by interface and IP.
    /// </summary>
    public ConcurrentDictionary<string, ConcurrentDictionary<string, DeviceMenuModel>> HomeDevicesDico
    {
        get
        {
            ConcurrentDictionary<string, ConcurrentDictionary<string, DeviceMenuModel>> dico = new();
            foreach (DeviceMenuModel item in DeviceList.ToList())
            {
                var menus = dico.GetOrAdd(item.HomePageGuid ?? string.Empty, _ => new ConcurrentDictionary<string, DeviceMenuModel>());
                if (item.DevRelated?.MAC != null) menus[item.DevRelated.MAC] = item;
                menus[item.NetworkInterfaceId + item.IP] = item;
            }
            return dico;
        }
    }

    public List<string> Logs { get; } = new List<string>();

    /// <summary>
    /// The UI thread's context (the one the menu is made on), where rows join the list.
    /// </summary>
    private SynchronizationContext UIContext { get; } = SynchronizationContext.Current;

    public void LanguageSwitching(string lang)
    {
        RaisePropertyChanged(nameof(DeviceList));
    }

    private string GetResourceString(string key)
    {
        return LanguageResources.Lookup?.Invoke(key) ?? key;
    }

    private T GetResource<T>(string key) where T : class
    {
        return System.Windows.Application.Current?.MainWindow as T;
    }

    /// <summary>
    /// Licence count the licence store grants for devices.
    /// </summary>
    private int FindLicenseNum()
    {
        return LicenseStore.DeviceLicenseCount();
    }

    /// <summary>
    /// Logs the error and tells the user in the tips dialog, as the menu's other messages are shown.
    /// </summary>
    private void AppError(string message, string title = null, int code = 0, bool warning = true)
    {
        LoggerHelper.Info($"{code} {title}: {message}");
        _dialogService.ShowDialog("TipsView", new DialogParameters { { "Message", message }, { "title", title } }, null);
    }

    private void HandleError(string message, bool warning = false)
    {
        AppError(message, ErrorHeader, 0, warning);
    }

    private void AddMessage(string message)
    {
        AddLogs(message, "AppLog");
    }

    private void AddLogs(string message, string type)
    {
        lock (Logs)
            Logs.Add($"{type}: {message}");
    }

    private void Ordinary_Log(string message, Enum_LogType type)
    {
        AddLogs(message, type.ToString());
    }

    private void AddAppLog(string key, string[] args = null, bool hasTimeStamp = false, string guid = null, string prjGuid = null)
    {
        string text = args == null ? key : string.Format(GetResourceString(key), args);
        AddLogs(hasTimeStamp ? $"{DateTime.Now} {text}" : text, "AppLog");
    }

    private void AddAppLogWithoutSource(string message, string guid = null, string PrjInfo_Guid_Value = null)
    {
        AddLogs(message, "AppLog");
    }

    /// <summary>
    /// Logs the devices leaving the menu.
    /// </summary>
    private void FileterDeviceArrLog(IEnumerable<DeviceMenuModel> models)
    {
        foreach (DeviceMenuModel model in models)
            AddLogs($"{model.DevInfo_Name} {model.IP}", Enum_LogType.Project.ToString());
    }

    /// <summary>
    /// Closes the links of the devices and marks them disconnected.
    /// </summary>
    private void HandleSingleConnectDelete(List<DevRelatedInfo> infos)
    {
        foreach (DevRelatedInfo info in infos.Where(item => item != null))
        {
            DevOperateRelevantMethod.Instance.CloseConnection(info.Ip);
            info.State = Enum_DEVSTATE.Search;
        }
    }

    private void HandleSingleConnectSuccess(DeviceMenuModel model)
    {
        model.DevRelated.State = Enum_DEVSTATE.Connect;
        model.DevTelated = new DevTelatedInfo { Guid = model.Guid, IsChoice = true };
        LOGIN.GetInstance().DevRelatedInfos.Add(model.DevRelated);
    }

    private void StartHeart(DeviceMenuModel model)
    {
        DevConnection conn = model.DevConnect;
        if (conn != null)
            MCommand.Instance.DeviceHeartPacket(model.DevRelated.ModelGuid, conn.udpEndPoint, model.DevHeart, MCommandCallBack.DeviceHeartEvent);
    }

    private void DataReceive_InfRead(Enum_InfReadState state)
    {
        AppVariable.IF_READ_SUCCESS = state == Enum_InfReadState.IfReadStartTCP;
    }

    /// <summary>
    /// A device's information came back: the menu row of that device is online.
    /// </summary>
    private void DataReceive_Updata(DevRelatedInfo info)
    {
        DeviceMenuModel model = DeviceList.FirstOrDefault(item => item.DevRelated == info);
        model?.RecordChanged();
        if (model != null && model.ConnectState != ConnectState.Online)
            ConnnetSuccess(model, false);
    }

    /// <summary>
    /// A device's info reply: its version and date are kept in its row's message (DevInf).
    /// </summary>
    private void DataReceive_DevInf(DevRelatedInfo info, ProDevInf devInf)
    {
        DeviceMenuModel model = DeviceList.FirstOrDefault(item => item.DevRelated == info);
        if (model?.DevMess != null)
            model.DevMess.DevInf = devInf;
    }

    private void DataReceive_UpgradeState(NetDev netDev)
    {
        LoggerHelper.Info($"DeviceMenuViewModel.DataReceive_UpgradeState, {netDev.IP}");
    }

    private void DataReceive_ConnecAck(string guid, byte result)
    {
        DataReceive_DeviceLockSetAckEvents(guid, result);
    }

    /// <summary>
    /// Registers a device's record so later scans find it by MAC (one added by its address, by
    /// that address).
    /// </summary>
    private Task AppAddRelevantInf(NetDev netDev, DevRelatedInfo rel)
    {
        DevOperateRelevantMethod.Instance.DevRelatedList[rel.MAC ?? rel.Ip] = rel;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Opens the dialog that adds a device by its address; the device it linked gets its row and
    /// record, and is asked for its information.
    /// </summary>
    private void AppAddIpAddressDevice()
    {
        _dialogService.ShowDialog("AddNetDevice", new DialogParameters(), r =>
        {
            if (r?.Parameters == null || !r.Parameters.TryGetValue(nameof(DevRelatedInfo), out DevRelatedInfo rel)) return;
            AddDevice(rel);
            AppAddRelevantInf(null, rel);
            DeviceParam.GetInstance().ReqDeviceParam(rel);
        });
    }

    /// <summary>
    /// After the virtual device dialog: each device type switched on there (VirtualEnable) has its
    /// virtual row, each switched off none.
    /// </summary>
    private void ShowVirtualDevices()
    {
        IEnumerable<DeviceModel> types = (_container.Resolve<IDataExecute<DeviceModel>>().GetData() ?? new List<DeviceModel>()).Where(type => type.VirtualEnable == 1).ToList();
        foreach (DeviceMenuModel row in DeviceList.Where(item => item.IsVirtualtDev && !types.Any(type => type.proId == item.DevRelated.proid)).ToList())
            DeleteDeviceLogic(row);
        foreach (DeviceModel type in types.Where(type => !DeviceList.Any(item => item.IsVirtualtDev && item.DevRelated.proid == type.proId)))
            AddDevice(new DevRelatedInfo { proid = type.proId, devname = type.VirtualName ?? type.devname }, true);
    }

    private void AppMainStateChange(Enum_DEVSTATE state)
    {
        LoggerHelper.Info($"DeviceMenuViewModel.AppMainStateChange, {state}");
    }

    /// <summary>
    /// Asks Yes/No with the tips dialog and hands on the answer.
    /// </summary>
    private void MessageBoxResult3(string message, Action<IDialogResult> func = null, DeviceMenuModel model = null)
    {
        _dialogService.ShowDialog("TipsView", new DialogParameters { { "Message", message }, { "DeviceInfo", model }, { "Btn_Visibility", Enum_BtnShow.YesAnNo } }, r => func?.Invoke(r));
    }

    /// <summary>
    /// Runs an operation on a device that is online.
    /// </summary>
    private void ProductionPowerOffWarning(DeviceMenuModel model, Action<DeviceMenuModel> action)
    {
        if (model.ConnectState != ConnectState.Online)
        {
            HandleError($"{model.DevInfo_Name}({model.IP}):" + GetResourceString("Device_NoRelevance") + GetEnumDescription(model.ConnectState));
            return;
        }
        action(model);
    }

    private string GetEnumDescription(Enum value)
    {
        var field = value.GetType().GetField(value.ToString());
        return (field?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute)?.Description ?? value.ToString();
    }

    /// <summary>
    /// Devices whose firmware (the version their info reply gave) is older than 1.4.
    /// </summary>
    private bool IsOldVersion(IList<DeviceMenuModel> devices)
    {
        return devices.Any(item => item.DevMess?.DevInf?.DevVer is DevVer ver && (ver.Rev1 << 8 | ver.Rev2) < 0x0104);
    }

    /// <summary>
    /// Runs a group command on each chosen device that passes the check, then the end action.
    /// </summary>
    private void GroupCommand_Acton(ViewModelStruct info, Action<DeviceMenuModel> end, Func<DeviceMenuModel, bool> check, int timeOut)
    {
        foreach (DeviceMenuModel device in info.DeviceLists.Where(item => check == null || check(item)))
            device.TimeServer = DateTime.Now.ToString();
        end?.Invoke(info.DeviceModel);
    }

    /// <summary>
    /// Chooses every linked device for the group page.
    /// </summary>
    private void GroupCommand_Actons()
    {
        foreach (DeviceMenuModel device in DeviceList.Where(item => item.ConnectState == ConnectState.Online))
            device.DevTelated ??= new DevTelatedInfo { Guid = device.Guid, IsChoice = true };
    }

    private string orderString(string text, char separator)
    {
        return string.Join(separator, text.Split(separator).OrderBy(item => item));
    }

    private void CalculateSpeedValue()
    {
    }

    private void CalculateTotalSpeedValue()
    {
    }
}
