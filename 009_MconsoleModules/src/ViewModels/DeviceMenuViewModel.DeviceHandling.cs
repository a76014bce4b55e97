/*
 * Drives the device menu: it turns network discoveries into menu rows, connects and deletes
 * devices, changes their address, and runs group, gain, mute and navigation actions on them. A
 * search started by StartDeviceProcessor calls AddNetDevice from its worker thread, and each find
 * goes to ProcessDiscoveredDevice; a known MAC only refreshes its address, while a new one becomes
 * a row through AddDevice and may be linked at once. Connecting runs ConnectDevice_Click, then
 * ConnectDevice, then OpenConnect, then RequestDeviceData, which rebuilds the message and
 * heartbeat objects and reads every register. Most steps go through the shared
 * DevOperateRelevantMethod.Instance, which PC_IP_Update_Event replaces, and whose TCP and UDP it
 * starts, once the PC address is first known. DeviceList, DevMenu, HomeDevicesDico,
 * IsConnectDevice and ReScanDevice_NetIPAddr are the state these paths share.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Communication.NetworkModule;
using Mconsole.Commom.Interface;
using Mconsole.Commom.MVVM;
using Calvonia.Modules.Models;
using Mconsole.RBAC;
using Prism;
using Prism.Commands;
using Prism.Common;
using Prism.Ioc;
using Prism.Regions;
using Mconsole.Modules.MVVM;
using Mconsole.Modules.Views.Wins;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Threading;
using Timer = System.Timers.Timer;
using System.Threading;
using System.Diagnostics;

namespace Mconsole.Modules.ViewModels;

/// <summary>
/// 设备菜单
/// </summary>

public partial class DeviceMenuViewModel : RegionViewModelBase, ILanguage
{
    #region 功能区-设备处理与菜单列表

    /// <summary>
    /// 选择菜单列表
    /// </summary>
    public DelegateCommand<DeviceMenuModel> SelectCoommand { get; }
    /// <summary>
    /// 删除菜单列表
    /// </summary>
    public DelegateCommand<DeviceMenuModel> DeleteCommand { get; }
    /// <summary>
    /// 连接菜单列表
    /// </summary>
    public DelegateCommand<DeviceMenuModel> ConnectCommand { get; }
    /// <summary>
    /// 静音模式菜单列表
    /// </summary>
    public DelegateCommand<DeviceMenuModel> MuteCommand { get; }
    /// <summary>
    /// IP修改菜单列表
    /// </summary>
    public DelegateCommand<DeviceMenuModel> UpdataIPCommand { get; }
    /// <summary>
    /// 导入参数菜单列表
    /// </summary>
    public DelegateCommand<DeviceMenuModel> ImportParamCommand { get; }
    /// <summary>
    /// 导出参数菜单列表
    /// </summary>
    public DelegateCommand<DeviceMenuModel> ExportParamCommand { get; }
    /// <summary>
    /// 升级菜单列表
    /// </summary>
    public DelegateCommand<DeviceMenuModel> UpgradeCommand { get; }
    /// <summary>
    /// 添加设备菜单列表
    /// </summary>
    public DelegateCommand AddDeviceCommand { get; }
    /// <summary>
    /// 打开用户网站菜单列表
    /// </summary>
    public AsyncCommand<DeviceMenuModel> OpenWebServiceCommad { get; }
    /// <summary>
    /// 打开位置
    /// </summary>
    public DelegateCommand<DeviceMenuModel> LocationActionCommand { get; }
    /// <summary>
    /// 删全部设备菜单
    /// </summary>
    public DelegateCommand DeleteDeviceCommand { get; }
    /// <summary>
    /// 设置
    /// </summary>
    public DelegateCommand SettingCommand { get; }
    /// <summary>
    /// 重新扫描设备命令
    /// </summary>
    public DelegateCommand RefreshALLCommand { get; }
    /// <summary>
    /// 群控菜单列表
    /// </summary>
    public DelegateCommand GroupCommand { get; }
    /// <summary>
    /// 增益命令
    /// </summary>
    public DelegateCommand<object> GainCommand { get; }
    /// <summary>
    /// 首页操作
    /// </summary>
    private event Action<double> ReefreshEvent;
    /// <summary>
    /// 首页当前选中
    /// </summary>
    public  HomeModel SelectHome { get; set; }

    /// <summary>
    /// PasIDeviceStartup填写的IP地址
    /// </summary>
    public string PC_IP { get; set; } = string.Empty;

    public bool IsNet { get; set; } = true;

    public bool HasSoftwareCustomerId { get; set; } = true;

    /// <summary>
    /// 当前选中设备
    /// </summary>
    public DeviceMenuModel SelectDevice { get; set; }

    /// <summary>
    /// 设备菜单列表
    /// </summary>
    public ObservableCollection<DeviceMenuModel> DeviceList { get; set; }

    /// <summary>
    /// 首页列表
    /// </summary>
    public ObservableCollection<HomeModel> HomeList { get; set; }
    /// <summary>
    /// 首页参数
    /// </summary>
    public HomeParamModel HomeParam { get; set; }

    /// <summary>
    /// 设备连接
    /// </summary>
    /// <param name="model">菜单信息</param>
    /// <returns></returns>
    private async Task ConnectDevice(DeviceMenuModel model, bool isConnAll = false)
    {
        // A virtual device goes online without a link.
        if (model.IsVirtualtDev)
        {
            // Skips every network step below: the row is marked Online and logged exactly as a
            // real successful connect would be.
            ConnnetSuccess(model, isConnAll);
            return;
        }
        // The home page monitor is told to start tracking this device's guid before any link work.
        // The same Start message is sent again if the TCP open fails further down.
        EventManager.MessageInstance.SendMessage(model.HomePageGuid + model.HomePageGuid, EventKeys.HomePageMonitorEvent, MonitorState.Start, trackGuid: model.Guid);
        // Raised for the whole connect. RequestDeviceData clears it in its finally block, and the
        // failed-open branch below clears it as well.
        IsConnectDevice = true;
        //防误操作将连接已断开，或正在重新扫描的设备先进入等待队列。注意IsReScanDevice的生命周期

        var devConnection = DevOperateRelevantMethod.Instance.NetIP2MACDic.GetValueOrDefault(model.IP);

        // With no known connection for the IP, or one that is being rescanned, the device is
        // parked once its home page is ready. ReScanDevice_NetIPAddr records the IP, and while it
        // is set HandleNewDevice only updates addresses instead of auto-connecting new finds.
        if ((devConnection == null || devConnection.IsReScanDevice) && PalsarManager.Instance.CheckHomePageReady(model.HomePageGuid))
        {
            // Stays set after this method returns. It is not cleared anywhere in this method.
            this.ReScanDevice_NetIPAddr = model.IP;
            model.ConnectState = ConnectState.WaitDevReScan;
            // Hold, rather than Start, keeps the monitor paused for this device while it waits for
            // the rescan.
            EventManager.MessageInstance.SendMessage(model.HomePageGuid + model.HomePageGuid, EventKeys.HomePageMonitorEvent, MonitorState.Hold, trackGuid: model.Guid);
            return;
        }
        //在扫描设备返回之前连接失败不会导致设备从菜单界面下掉，只是将界面上设备的状态刷新成中断状态
        await DevOperateRelevantMethod.Instance.GetConnection(model.IP);
        // OpenConnect returns true only when the TCP socket for the device IP reports Open.
        // Otherwise the monitor is restarted and the connect flag is dropped without touching the
        // row's state.
        if (!OpenConnect(Enum_ConnectType.TCP, model.DevRelated))
        {
            EventManager.MessageInstance.SendMessage(model.HomePageGuid + model.HomePageGuid, EventKeys.HomePageMonitorEvent, MonitorState.Start, trackGuid: model.Guid);
            IsConnectDevice = false;
            return;
        }
        // The connect-all path also starts the heartbeat unless the connection's heartbeat thread
        // is flagged as shut down. It returns early, so only single connects reach the debug log
        // below.
        if (isConnAll)//连接全部
        {
            await RequestDeviceData(model, isConnAll);
            if (model.DevConnect.IsHeartThreadShutdown == false)
            {
                StartHeart(model);
            }
            return;
        }
        else//单个连接
        {
            await RequestDeviceData(model, isConnAll);
        }
        if (model != null)
        {
            LoggerHelper.Debug($"DeviceMenuViewModel.ConnectDevice, DevInfo_Guid:{model.DevInfo_Guid}; DevRelated.State:{model.DevRelated.State}");
        }
    }

    private void ConnectNet(DeviceMenuModel model)
    {
        // Hands the device's related record to the DeviceParam singleton for a parameter request.
        // Nothing here waits for the reply.
        DeviceParam.GetInstance().ReqDeviceParam(model.DevRelated);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="model"></param>
    /// <param name="isConnAll"></param>
    private void ConnnetSuccess(DeviceMenuModel model, bool isConnAll)
    {
        // Online is set before the success handling runs, so HandleSingleConnectSuccess already
        // sees the device as connected.
        model.ConnectState = ConnectState.Online;
        HandleSingleConnectSuccess(model);
        // The message key depends on the mode. For example, isConnAll true logs
        // "message.device.connectAllSuccess", false logs "Message_ConnSuccess", each with the
        // device name as its only argument, under the row's home page and project.
        AddAppLog(isConnAll ? "message.device.connectAllSuccess" : "Message_ConnSuccess", new string[] { model.DevInfo_Name }, guid: model.HomePageGuid, prjGuid: model.PrjInfo_Guid);
    }

    private async Task RequestDeviceData(DeviceMenuModel model, bool isConnAll)
    {
        DevRelatedInfo info = model.DevRelated;
        // Stamped on every attempt, including attempts that stop below because no connection
        // exists or no parameters are known.
        model.ConnectionTime = DateTime.Now.ToString();
        // An earlier message object is released unless its device is still in the Connect state. A
        // live session's object is simply replaced by the new one.
        if (model.DevMess is not null && model.DevMess.DevState is not Enum_DEVSTATE.Connect)
        {
            LoggerHelper.Info($"Call model.DevMess.Release, DeviceMenuViewModel.RequestDeviceData, guid:{model.Guid}, DevInfo_Guid:{model.DevInfo_Guid},new device DevState is {model.DevMess.DevState}");
            await model.DevMess.Release();
        }
        // Fresh message, heartbeat and wireless objects are created on every connect, so callbacks
        // from an earlier session never write into the new state; the device's info reply (DevInf,
        // which may come before this) stays.
        ProDevInf devInf = model.DevMess?.DevInf;
        // The earlier info reply is captured just above, so the ??= keeps it when the new object
        // has none of its own.
        model.DevMess = new DevMess(MCommandCallBack.DeviceStartUpEvent);
        model.DevMess.DevInf ??= devInf;
        model.DevHeart = new HeartMess(MCommandCallBack.DeviceHeartEvent);
        model.WirelesInformation = new WirelesInformation(MCommandCallBack.DeviceGetWirelessInfoEvent);
        // Uses ?. on DevBaseMode, but the parameter check below reads DevBaseMode directly, so a
        // model reaching that point must have one.
        model.DevMess.DevPartModel = model.DevBaseMode?.DevPartModel;
        var conn = model.DevConnect;

        // With no connection object the new message objects stay in place, but no link, heartbeat
        // or read is set up.
        if (conn is null)
        {
            LoggerHelper.Info($"DeviceMenuViewModel.RequestDeviceData, conn not created. guid={model.Guid},DevInfo_Name={model.DevInfo_Name}");
            return;
        }
        conn.IsReconnected = false;
        LoggerHelper.Info($"DeviceMenuViewModel.RequestDeviceData, AddProdianceDevRegisterMessLink");
        // Register replies are routed to the new DevMess by the TCP client's remote endpoint,
        // while the heartbeat on the next line is keyed by ModelGuid and sent to the UDP endpoint.
        await MCommand.Instance.AddProdianceDevRegisterMessLink(conn.tcpClient.Client.RemoteEndPoint, model.DevMess, MCommandCallBack.DeviceStartUpEvent);
        LoggerHelper.Info($"DeviceMenuViewModel.RequestDeviceData, start heart");
        MCommand.Instance.DeviceHeartPacket(info.ModelGuid, conn.udpEndPoint, model.DevHeart, MCommandCallBack.DeviceHeartEvent);
        LoggerHelper.Info($"DeviceMenuViewModel.RequestDeviceData, ModelReadRegister");
        // 注：这种情况一般发生于【下位机初始化较慢，但是先通过了链路层认证】的情况下可能返回0个参数，防止超范围读取，注意0个参数时定期会自动重传
        if (model.DevBaseMode.ParmValue is null || model.DevBaseMode.ParmValue.Count == 0)
        {
            // Logs and returns on its first pass whenever no parameters are known. The register
            // read and the project messages below are then skipped for this attempt.
            while (model.DevBaseMode.ParmValue is null || model.DevBaseMode.ParmValue.Count == 0)
            {
                LoggerHelper.Info($"DevBaseMode.ParmValue is 0. guid={model.Guid},DevInfo_Name={model.DevInfo_Name}");
                return;
            }
        }
        // Announces a project save start and then a parameter fetch start for this home page, both
        // sent before the read begins.
        EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.MainCallDeviceMsg, MessageType.ProjecSaveStart, "");
        EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.ProjectParamGetStart, guid: model.HomePageGuid);


        try
        {
            // Reads every known parameter key in one request to the TCP remote endpoint. A failure
            // is logged and not rethrown, so callers of ConnectDevice never see it.
            await MCommand.Instance.ModelReadRegister(info.ModelGuid, info.DevState,
                                                      model.DevBaseMode.ParmValue.Keys.ToArray(),
                                                      conn.tcpClient.Client.RemoteEndPoint,
                                                      null, ushort.MaxValue);

        }
        catch (Exception ex)
        {
            LoggerHelper.Error("ModelReadRegister Fail:", ex);
        }
        finally
        {
            // Runs whether the read succeeds or throws, ending the connect started in
            // ConnectDevice.
            IsConnectDevice = false;
        }

    }

    private void ConnectDataLoad(DevRelatedInfo info, int maxTime)
    {
        // Captured by every check thread and advanced by 200 per tick. For example, maxTime 3000
        // stops the timer after 15 ticks at the latest (15 × 200 = 3000).
        var waitTime = 0;
        var checkTimer = AppTimeManage.GetInstance().CreateTimer(item =>
        {
            // Each timer tick starts its own thread, so several checks may overlap on the shared
            // waitTime.
            var check = new Thread(() =>
            {
                // Stops early once the device has an info guid and its ModelGuid appears in
                // ProjectParamGetFinish. The timeout check still runs on the same tick.
                if (!string.IsNullOrEmpty(info.DevInfo_Guid) && ProjectParamGetFinish.Keys.Contains(info.ModelGuid))
                {
                    item.Stop();
                    AppTimeManage.GetInstance().ClearTimer(item.GuidForTimer);
                }
                waitTime += 200;
                if (waitTime >= maxTime)
                {
                    item.Stop();
                    // Both stop paths also clear the timer from AppTimeManage by its guid, so no
                    // stopped timer stays registered.
                    AppTimeManage.GetInstance().ClearTimer(item.GuidForTimer);
                }
            });
            check.Start();

        }, 200, true, true);
        checkTimer.Start();
    }

    private void DataReceive_DeviceLockSetAckEvents(string guid, byte result)
    {
        LoggerHelper.Info($"DeviceMenuViewModel.DataReceive_DeviceLockSetAckEvents, guid:{guid}");
        // Passes the lock-set result on to whoever subscribes under that device guid.
        EventManager.MessageInstance.SendMessage(guid, EventKeys.DeviceLockSetAckEvent, result);
    }
    /// <summary>
    /// 设备连接点击操作
    /// </summary>
    /// <param name="model">菜单信息</param>
    private async void ConnectDevice_Click(DeviceMenuModel model)
    {

        // Refused when the menu is at its device cap, or, outside demo mode, when no license count
        // remains. The same check guards AddNetDevice_Click.
        if (DeviceList.Count >= AppPathHelper.DeviceNumLimit || (!LOGIN.GetInstance().IsDemo && FindLicenseNum() <= 0))
        {
            AppError(GetResourceString("Message_DeviceNumOverLimit"), GetResourceString("Combo_Application_Title"), 6004, false);
            return;
        }
        // A virtual device has no address or link: the address checks below are not its.
        if (model.IsVirtualtDev)
        {
            // A virtual device skips the address, socket and limit checks below and goes straight
            // into ConnectDevice.
            await ConnectDevice(model);
            return;
        }
        //增加二次校验,针对设备重复连接问题
        var flag = DevOperateRelevantMethod.Instance.GetDevrelatedInfFromIp(model.IP) ?? model.DevRelated;
        if (flag.State == Enum_DEVSTATE.Connect && DevOperateRelevantMethod.Instance.ClientConnectCollection.ContainsKey(flag.Ip))
        {
            HandleError(GetResourceString("Message_DeviceRepeatConnection"));
            Ordinary_Log(string.Format(GetResourceString("Log_Device_Message_NotExistInDb"), model.DevInfo_Name, string.Format(GetResourceString("Message_DeviceRepeatConnection"), model.DevInfo_Name)), Enum_LogType.Project);
            return;
        }
        bool sameSubnet = this.PC_IP.Split('.').Take(3).ToList().Combine() == model.IP.Split('.').Take(3).ToList().Combine();
        if (!sameSubnet)
        {
            AppError(string.Format(GetResourceString("Message_ChangeControl_IPError"), PC_IP, model.IP), LANG_CODE[cur_lang_cooe], 6004, false);
            return;
        }
        // Set before the socket checks. The TCP failure branch returns with this state left as is,
        // and the UDP branch changes it to Other.
        model.ConnectState = ConnectState.LoadConn;
        if (!DevOperateRelevantMethod.Instance.TCPIsOpened) //TCP无法启动
        {
            string str = GetResourceString("Net_NotOpen");
            AppError($"{model.DevInfo_Name} : {str}", ErrorHeader, warning: false);
            Ordinary_Log($"{model.DevInfo_Name}:{str}", Enum_LogType.Project);
            return;
        }
        if (!DevOperateRelevantMethod.Instance.UdpIsOpened)//UDP交互 或 者 心跳交互无法启动
        {
            model.ConnectState = ConnectState.Other;
            string str = GetResourceString("UDP_FAILED");
            AppError($"{model.DevInfo_Name} : {str}", ErrorHeader, warning: false);
            Ordinary_Log($"{model.DevInfo_Name}:{str}", Enum_LogType.Project);
            return;
        }
        // An IP that PalsarManager reports as over its limit marks the row Contradiction and
        // stops.
        if (PalsarManager.Instance.CheckIsOverLimitByIP(model.IP))
        {
            model.ConnectState = ConnectState.Contradiction;
            AppError(GetResourceString("Message_DeviceExist"), ErrorHeader, warning: false);
            return;
        }
        // A device already in the Connect state is torn down first: its logs are filtered,
        // disconnect handling runs, DevTelated is dropped and its login record is removed, before
        // it is linked afresh.
        if (model.DevRelated?.State == Enum_DEVSTATE.Connect)
        {
            FileterDeviceArrLog(new[] { model });
            HandleSingleConnectDelete(new DevRelatedInfo[] { model.DevRelated }.ToList());
            model.DevTelated = null;
            LOGIN.GetInstance().RemoveDevRelatedInfo(model.DevRelated);
        }
        await ConnectDevice(model);
    }

    private void AddNetDevice_Click()
    {
        // The same cap and license check as ConnectDevice_Click, applied before any search starts.
        if (DeviceList.Count >= AppPathHelper.DeviceNumLimit || (!LOGIN.GetInstance().IsDemo && FindLicenseNum() <= 0))
        {
            AppError(GetResourceString("Message_DeviceNumOverLimit"), GetResourceString("Combo_Application_Title"), 6004, false);
            return;
        }
        // The field is filled from the shared instance on first use, and the socket checks below
        // read through that field.
        if (this.DevOperateRelevantMethod is null)
        {
            this.DevOperateRelevantMethod = DevOperateRelevantMethod.Instance;
        }
        if (!DevOperateRelevantMethod.TCPIsOpened) //TCP无法启动
        {
            string str = GetResourceString("Net_NotOpen");
            AppError($"{str}", ErrorHeader, warning: false);
            return;
        }
        if (!DevOperateRelevantMethod.UdpIsOpened)//UDP交互 或 者 心跳交互无法启动
        {
            string str = GetResourceString("UDP_FAILED");
            AppError($"{str}", ErrorHeader, warning: false);
            return;
        }
        // The search starts before AppAddIpAddressDevice runs, so finds can arrive while that call
        // is still working.
        StartDeviceProcessor();
        AppAddIpAddressDevice();
    }

    public void AddNetDevice_Event(string key)
    {
        // The key is ignored; every event runs the same add flow as the button.
        AddNetDevice_Click();
    }

    /// <summary>
    /// 刷新设备
    /// </summary>
    private void StartDeviceProcessor()
    {
        // Any running search is stopped first, so at most one search feeds AddNetDevice at a time.
        if (CurrentSearchDev is not null)
        {
            StopDeviceProcessor();
        }
        CurrentSearchDev = new();
        CurrentSearchDev.Start(AddNetDevice);
        // ProjectLoadComplete is announced with this menu's HomePageGuid each time a search
        // starts.
        EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.ProjectLoadComplete, HomePageGuid);
    }

    private void StopDeviceProcessor()
    {
        // Safe to call repeatedly: with no search running it does nothing.
        if (CurrentSearchDev is null) return;

        CurrentSearchDev.Stop();
        CurrentSearchDev = null;
    }
    /// <summary>
    /// 以下是搜索到设备后触发此方法进行设备树的刷新，此方法含异步操作需要注意线程锁
    /// </summary>
    /// <param name="netDev"></param>
    /// <returns></returns>
    private void AddNetDevice(NetDev netDev)
    {
        // Finds of the Develop production type go only to DeviceOptimizer's queue and never become
        // rows here.
        if (netDev.NetType.ProductionType == ProductionType.Develop)
        {
            DeviceOptimizer.Enqueue(netDev);
            return;
        }
        Ordinary_Log($"εTyp:{netDev.NetType.ProductionType},Ip:{netDev.IP},Mac:{netDev.MAC},SN:{netDev.SN}", Enum_LogType.Operation);
        // Processing runs on the thread pool so the search callback returns at once. Nothing
        // awaits the task, so its exceptions are not seen here.
        Task.Run(async () => { await ProcessDiscoveredDevice(netDev); });
    }


    private async Task ProcessDiscoveredDevice(NetDev netDev)
    {
        // The MAC is removed from the shared tables before the lookups below.
        await DevOperateRelevantMethod.RemoveMac(netDev.MAC);
        string mac = netDev.MAC;

        // Only logged; the drop record itself is handled after the home lookup.
        if (DevOperateRelevantMethod.DeviceMACDropCount.ContainsKey(mac))
        {
            LoggerHelper.Info($"Mac: {netDev.MAC}, IP:{netDev.IP}");
        }
        // Home dictionaries are keyed by MAC. The first home holding this MAC takes the new IP and
        // the existing-device handling, and the method returns without reaching the new-device
        // path.
        foreach (var homePageGuid in ItemSource)
        {
            ConcurrentDictionary<string, DeviceMenuModel> deviceDescriptions = HomeDevicesDico.GetValueOrDefault(homePageGuid);
            if (deviceDescriptions is null) continue;
            if (deviceDescriptions.ContainsKey(mac))
            {
                DeviceMenuModel deviceDesc = deviceDescriptions[mac];
                deviceDesc.IP = netDev.IP;
                var relevantInfo = DevOperateRelevantMethod.Instance.GetDevrelatedInfFromMac(mac);
                HandleExistingDevice(netDev, relevantInfo);
                return;
            }
        }
        // For operation ID 0x12, a drop record for the MAC is removed before the device is treated
        // as new.
        if (netDev.DevOperationID == 0x12 && DevOperateRelevantMethod.DeviceMACDropCount.TryGetValue(netDev.MAC, out long dropTimestamp))
        {
            // 清除波动期记录
            DevOperateRelevantMethod.DeviceMACDropCount.TryRemove(netDev.MAC, out _);
        }
        await HandleNewDevice(netDev, mac);
    }

    private void HandleExistingDevice(NetDev netDev, DevRelatedInfo related)
    {
        // TryAdd keeps the first find for an IP, and a later find at the same IP does not replace
        // it. The SN update task is discarded.
        NeedHandleIps.TryAdd(netDev.IP, netDev);
        _ = DevOperateRelevantMethod.Instance.AddOrUpdateSnList(netDev.SN, netDev.IP);
        ConnType connType = netDev.ConnType;
        // Without a related record, only the IP and SN bookkeeping above happens.
        if (related == null) return;
        if (connType == ConnType.ConnDHCP)
            DevOperateRelevantMethod.Instance.SetDHCPImgSource(connType == ConnType.ConnDHCP, related);
        // A device that is running with its packet header not yet fetched is taken as upgrading.
        // Its upgrade state is requested and it is tracked by ModelGuid; a second entry for the
        // same ModelGuid is not added.
        if (netDev.UpdatePar.DataState == Enum_DataState.PacketHeaderNotFetched
            && netDev.UpdatePar.DeviceWorkState == Enum_DEVSTATE.Running)
        {
            DevOperateRelevantMethod.Instance.RequestUpgradeState(netDev);
            LoggerHelper.Info($"Device upgrading: modelGuid:{related.ModelGuid} state {related.State}");
            UpgradingDevices.TryAdd(related.ModelGuid, netDev);
        }
        // MAC-to-IP and IP-to-ModelGuid entries are added only when absent, so values already
        // stored for a MAC or IP are kept.
        if (!DevOperateRelevantMethod.Instance.DeviceExistCollection.ContainsKey(netDev.MAC))
        {
            DevOperateRelevantMethod.Instance.DeviceExistCollection.TryAdd(netDev.MAC, netDev.IP);
        }
        bool ison = DevOperateRelevantMethod.Instance.ModelGuidList.ContainsKey(netDev.IP);
        if (!ison)
        {
            DevOperateRelevantMethod.Instance.ModelGuidList.TryAdd(netDev.IP, related.ModelGuid);
        }
    }

    private async Task HandleNewDevice(NetDev netDev, string mac)
    {
        DevLockInfo? lockInf = null;
        ConnType connType = netDev.ConnType;
        // DHCP devices are checked for a lock by MAC and others by IP. A locked device is
        // reported, logged and gets no row.
        if (connType == ConnType.ConnDHCP)
            lockInf = DeviceLock.GetInstance().CheckDeviceLockByMac(mac);
        else
            lockInf = DeviceLock.GetInstance().CheckDeviceLockByIP(netDev.IP);
        if (lockInf != null)
        {
            AddMessage(lockInf.GetMES());
            Ordinary_Log(lockInf.GetMES(), Enum_LogType.Project);
            return;
        }
        DevRelatedInfo rel = DevOperateRelevantMethod.Instance.GetDevrelatedInfFromMac(mac);
        // An unknown MAC gets a new record with a fresh guid. It is queued in NeedAddDetails,
        // given a row and registered before any link is made.
        if (rel is null)
        {
            rel = new DevRelatedInfo { netDev = netDev, ip = netDev.IP, guid = Guid.NewGuid().ToString() };
            NeedAddDetails.TryAdd(rel.MAC, rel);
            AddDevice(rel);
            // Registered before its link opens, so the device's info reply finds its record.
            await AppAddRelevantInf(netDev, rel);

            DevOperateRelevantMethod.Instance.RequestUpgradeState(netDev);
            // Auto-connect and the read timer run only when no device is parked for a rescan.
            // While one is, the new record only keeps the found IP.
            if (ReScanDevice_NetIPAddr == null)
            {
                await AppProjectRelevantMethod.Instance.ExecuteConnectDevice(rel);
                DevOperateRelevantMethod.Instance.OpenReadTimer(rel.Ip, 100);
            }
            else
            {
                rel.IP = netDev.IP;
            }
        }
        else
        {
            // A MAC that is already known drops its old connection and takes the new IP in the
            // Search state; it is not reconnected from here.
            await DevOperateRelevantMethod.Instance.CloseConnection(rel.Ip);
            rel.IP = netDev.IP;
            rel.State = Enum_DEVSTATE.Search;
            LoggerHelper.Info($"AddNetDevice, device disconnect:{rel.MAC}");
            DevOperateRelevantMethod.Instance.RequestUpgradeState(netDev);
        }
    }
    /// <summary>
    /// 添加设备  前提：TCP 已打开
    /// </summary>
    /// <param name="rel"></param>
    private void AddDevice(DevRelatedInfo rel, bool IsVirtualtDev = false)
    {
        // Every row starts Offline under this menu's home page and the selected home's project.
        DeviceMenuModel model = new(rel, Enum_ConnectState.Offline, HomePageGuid, SelectHome.ProjectInfo.PrjInfo_Guid) { IsVirtualtDev = IsVirtualtDev };
        // Its message, as the connect button gives it (the group screen and the home read it).
        model.DevMess = new DevMess(MCommandCallBack.DeviceStartUpEvent) { DevPartModel = rel.DevBaseMode?.DevPartModel };
        // Found devices come from the search's worker thread: the row joins the list the view binds
        // on the UI thread (the context the menu was made on; where there is none, here).
        if (UIContext is null)
            this.DevMenu.Add(model);
        else
            UIContext.Send(_ => this.DevMenu.Add(model), null);
        // The newest row always becomes the selection.
        this.SelectDevice = model;
        if (IsVirtualtDev)
        {
            // Virtual devices connect immediately through the click path. That call is async void,
            // so AddDevice returns before the connect ends.
            ConnectDevice_Click(model);
            return;
        }
        // When gain is in active mode, the new row's home page is told to switch to it as well.
        if (GainSwitch.SwitchState == GainState.ActiveMode)
            EventManager.MessageInstance.SendMessage(model.HomePageGuid, EventKeys.HomePageChangeGainToActiveModeEvent, EventKeys.HomePageChangeGainToActiveModeEvent);
    }

    /// <summary>
    /// 删除全部设备
    /// </summary>
    private void DeleteDeviceALL_Click()
    {
        // Captured before the loop so the current home can be put back after each device has been
        // handled under its own home.
        var sourceModel = this.SelectDevice;
        if (DeviceList.Count == 0) return;
        foreach (var item in ItemSource)
        {
            if (HomeDeviceCountDico.TryGetValue(item, out List<DeviceMenuModel> count))
            {
                List<DeviceMenuModel> list = count.ToList();
                // Cleared as soon as one home has a device list, before that list's copy is
                // walked, so the menu empties once the first list is reached.
                DeviceList.Clear();
                list.ForEach(deviceModel =>
                {
                    var sourceGuid = sourceModel?.HomePageGuid;
                    // Each device is logged and removed with its own home page as the current one.
                    // RestoreCurrentHome afterwards returns to the home of the row that was
                    // selected.
                    HomeVariableExtensions.SetCurrentHome(() => this, false, deviceModel.HomePageGuid);
                    AddAppLog(GetResourceString("Log_Device_ShutDown_All"), hasTimeStamp: true, guid: HomePageGuid);
                    AddAppLogWithoutSource(string.Format(GetResourceString("Log_Device_ShutDownDevice_Delete"), deviceModel.DevInfo_Name, deviceModel.IP), guid: sourceGuid, PrjInfo_Guid_Value: SelectHome.Guid);
                    HandleSingleConnectDelete(new() { deviceModel.DevRelated });
                    // Forgotten, so a later search adds its row again.
                    DevOperateRelevantMethod.Instance.RemoveDevRelated(deviceModel.DevRelated);
                });
                HomeVariableExtensions.RestoreCurrentHome(() => this, sourceModel);
            }
        }
        // Covers the case where no home had a device list.
        DeviceList.Clear();
    }

    /// <summary>
    /// 删除设备
    /// </summary>
    /// <param name="data"></param>
    private void DeleteDevice(DeviceMenuModel data)
    {
        if (this.DeviceList.Count <= 0) return;
        // Debounced under the key "DeleteDevice", so clicks within AppVariable._intervalTime lead
        // to a single confirmation.
        ClickDebouncer.Execute("DeleteDevice", () => DeleteDeviceMethod(data), AppVariable._intervalTime);
    }

    /// <summary>
    /// 删除单个设备中的具体逻辑
    /// </summary>
    /// <param name="data"></param>
    private void DeleteDeviceLogic(DeviceMenuModel data)
    {
        FileterDeviceArrLog(new[] { data });
        // Only a connected device leaves the login records. Its visible entry is removed too when
        // it is a single-chip entry whose group still exists.
        if (data?.DevRelated?.State == Enum_DEVSTATE.Connect)
        {
            LOGIN.GetInstance().RemoveDevRelatedInfo(data.DevRelated);
            VisibleModel visible = DevVisible.GetInstance().GetVisibleByDevInfoGuid(data.DevInfo_Guid);
            if (visible != null && visible.State == EnState.SingleChip && DevVisible.GetInstance().VisibleDic.ContainsKey(visible.GroupGuid))
                DevVisible.GetInstance().RemoveVisible(visible.DevInfoGuid);
        }
        this.DeviceList.Remove(data);
        HandleSingleConnectDelete(new() { data.DevRelated });
        // Forgotten, so a later search adds its row again.
        DevOperateRelevantMethod.Instance.RemoveDevRelated(data.DevRelated);
        data.DevTelated = null;
        // The main state gets the row's device state, or Error when it has no related record.
        AppMainStateChange(data?.DevRelated?.State ?? Enum_DEVSTATE.Error);
        DeviceList.Remove(data);
        // Selection moves to the first remaining row, or to null when none remain.
        this.SelectDevice = this.DeviceList.FirstOrDefault();
        if (this.DeviceList.Count == 0)
        {
            // Set only when the last row is removed.
            ForeColor = 1;
        }
    }

    /// <summary>
    /// 删除设备方法
    /// </summary>
    /// <param name="data"></param>
    private void DeleteDeviceMethod(DeviceMenuModel data)
    {
        void func(IDialogResult r)
        {
            // The dialog result is logged for every answer, and only Yes goes on to delete.
            EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.MainMenuMsg, "AddAppLog", $"DeleteDeviceMethod-MessageBoxResult {r.Result}", data.HomePageGuid);
            if (r.Result != ButtonResult.Yes) return;
            DeleteDeviceLogic(data);
        }
        MessageBoxResult3(GetResourceString("Combo_Device_Delete"), func: func);
    }

    /// <summary>
    /// 菜单列表选择动作
    /// </summary>
    /// <param name="info">菜单信息</param>
    private void Select_Action(DeviceMenuModel info)
    {
        // Exactly one row is selected afterwards, and the customer ID check is rerun for the row's
        // guid.
        DeviceList.ForEach(item => item.IsSelect = false);
        info.IsSelect = true;
        RefreshCustomerVerifyStatus(info.Guid);
    }


    /// <summary>
    /// 导航动作
    /// </summary>
    /// <param name="info">菜单信息</param>
    private void Navigate(DeviceMenuModel info)
    {
        // Uses the registered region manager when there is one; otherwise it uses the region
        // manager of the third element's home page in ReflectionViewModel.
        IRegion RigionNav = _container.IsRegionManagerRegistered ? _container.Resolve<IRegionManager>().Regions["DetailsRegion"] : _container.Resolve<ReflectionViewModel>().ReflectionModel.ElementList[2].HomePageInfo.RegionManager.Regions["DetailsRegion"];
        NavigationParameters param = new()
        {
            { "Title", info.Text },
            { "DeviceInfo", info },
            { "Guid", info.Guid },
        };
        // Existing views are removed first, so the details region holds only the page for this
        // row.
        if (RigionNav.Views.Any())
            RigionNav.RemoveAll();
        RigionNav.RequestNavigate(info.NavigationUrl, param);
    }

    /// <summary>
    /// 静音模式
    /// </summary>
    /// <param name="model">菜单信息</param>

    private  void  Muute_Click(DeviceMenuModel model)
    {
        void func(IDialogResult r)
        {
            EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.MainMenuMsg, "AddAppLog", $"Muute_Click-MessageBoxResult:{r.Result}", model.HomePageGuid);
            if (r.Result == ButtonResult.Yes)
            {
                // The flag is flipped before the warning callback runs, so the command name there
                // reflects the new state: a row that was not muted sends MuteOpen.
                if (!model.Mute)
                    model.Mute = true;
                else
                    model.Mute = false;
                // The mute command is sent only through ProductionPowerOffWarning's callback, and
                // only after the user answers Yes.
                ProductionPowerOffWarning(model, model =>
                {
                    OperateParameterModel operate = new()
                    {
                        DevelopType = model.Mute ? "MuteOpen" : "MuteClose",
                        DevInfo_Guid = model.DevInfo_Guid
                    };

                    DevOperateRelevantMethod.Instance.ProductTypeRelevantSetCommand(operate);
                });
            };
        }
        MessageBoxResult3(GetResourceString("Combo_Device_Mute"), func: func, model: model);
    }

    /// <summary>
    /// IP修改
    /// </summary>
    /// <param name="model">菜单信息</param>

    private void Updata_Click(DeviceMenuModel model)
    {
        ProductionPowerOffWarning(model, model =>
        {
            // At most one IP window is open: nothing opens while HelperState flags a repeated
            // popup or still holds an IP window.
            if (!HelperState.IsRepeatedPopUp && HelperState.IPWindow is null)
            {

                ChangeIPRangeModel win = new();
                // The window's apply step calls IpUpdateMethod, and DefaultGuid tells that method
                // which row to change.
                win.ipRangeViewModel.ApplyFuncs.Add(IpUpdateMethod);
                win.Owner = GetResource<System.Windows.Window>("Main");
                win.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                win.DefaultGuid = model.Guid;
                win.SetLanguage(new String[] { "ConmunicationSetWindow_Title", "Combo_Device_Item_UpdataIP" });
                win.Owner = GetResource<System.Windows.Window>(MVVM.HomeVariable.Main);
                HelperState.IPWindow = win;
                win.Show();
            }
        });

    }

    /// <summary>
    /// 定时器刷新线程
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Timer_SetValue(object sender, EventArgs e)
    {
        // Both speed figures are recomputed in a single DeviceProcessManager execution on each
        // timer tick.
        DeviceProcessManager.Execute(() =>
        {
            CalculateSpeedValue();
            CalculateTotalSpeedValue();
        });
    }
    /// <summary>
    /// 刷新本机IP
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void PC_IP_Update_Event(object sender, EventArgs e)
    {
        var ip = NetDeviceScanner.GetInstance().Utils.GetPcEthInfo();
        this.PC_IP = ip.Item1;
        if (!IsProjectLoad && !string.IsNullOrEmpty(PC_IP) && PC_IP != "0.0.0.0")//首次获取到IP地址
        {
            LoggerHelper.Info($"DeviceMenuViewModel.PC_IP_Update_Event, first get IP,TCP Start");
            // The previous instance is disposed and replaced, so the handlers below are attached
            // to the new instance, which is bound to the PC address.
            DevOperateRelevantMethod.Instance.Dispose();
            DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod(this.PC_IP);
            DevOperateRelevantMethod.Instance.StartTCP(this.PC_IP);
            DevOperateRelevantMethod.Instance.DevUdpStart();
            DevOperateRelevantMethod.Instance.DataReceive_Updata += DataReceive_Updata;
            DevOperateRelevantMethod.Instance.DataReceive_UpgradeState += DataReceive_UpgradeState;
            DevOperateRelevantMethod.Instance.DataReceive_ConnecAck += DataReceive_ConnecAck;
            DevOperateRelevantMethod.Instance.DataReceive_DevInf += DataReceive_DevInf;
            IsProjectLoad = true;
        }
    }

    /// <summary>
    /// 打开用户网站
    /// </summary>
    /// <param name="info">菜单信息</param>
    /// <returns></returns>
    private async Task ExecuteOpenWebServiceCommad(DeviceMenuModel info)
    {
        // The user picks where the shortcut goes; cancelling the dialog writes nothing.
        Microsoft.Win32.SaveFileDialog sfd = new()
        {
            Title = GetResourceString("Button_Text_SetUserWeb"),
            Filter = "*.url|*.URL",
            DefaultExt = ".url"
        };
        if (sfd.ShowDialog() == true)
        {
            if (!string.IsNullOrEmpty(info.UserWeb))
            {
                // Writes the standard internet shortcut text: an [InternetShortcut] section
                // holding URL=. FileMode.Create replaces any existing file at that path.
                string content = $"[InternetShortcut]\r\nURL={info.UserWeb}";
                using (FileStream fileStream = new(sfd.FileName, FileMode.Create))
                using (StreamWriter writer = new(fileStream))
                    await writer.WriteAsync(content);
            }
            else
                AddLogs($"{info.DevInfo_Name} User Web is null !!!", "AppLog");
        }
    }

    /// <summary>
    /// 执行群控菜单命令
    /// </summary>
    /// <param name="model">菜单信息</param>
    private void ExecuteFunctionCommand(DeviceMenuModel model)
    {
        if (this.DeviceList.Count <= 0) return;
        // Apart from GroupFun, the row must have an IP that is in ModelGuidList and must be
        // Online; otherwise an error is shown and nothing runs.
        if (model.Name != "GroupFun" && !DevOperateRelevantMethod.Instance.ModelGuidList.ContainsKey(model.IP)) //是否初次连接
        {
            AppError(GetResourceString("Device_NoConn"), warning: false);
            return;
        }
        if (model.Name != "GroupFun" && model.ConnectState != ConnectState.Online)
        {
            HandleError($"{model.DevInfo_Name}({model.IP}):" + GetResourceString("Device_NoRelevance") + $"{GetEnumDescription(model.ConnectState)}");
            return;
        }
        List<DeviceMenuModel> deviceMenus;
        // Targets are the chosen rows sharing the row's project file. When the row has none, the
        // first menu row's project file is used.
        if (!string.IsNullOrEmpty(model.PrjFile))
            deviceMenus = this.DevMenu.Where(item => (item.DevTelated?.IsChoice == true) && item.PrjFile == model.PrjFile).ToList();
        else
            deviceMenus = this.DevMenu.Where(item => (item.DevTelated?.IsChoice == true) && item.PrjFile == this.DevMenu[0].PrjFile).ToList();
        if (!deviceMenus.Any())
        {
            // GroupFun stops silently when nothing is chosen; every other command shows an error.
            if (model.Name != "GroupFun")
                HandleError(GetResourceString("Message_DeviceShallBeSelected"));
            return;
        }
        // Parents are expanded into their leaves, and leaves whose choice is explicitly false are
        // dropped.
        var deviceList = GetAllDevice(deviceMenus);
        // Each name maps to an enable and a disable action. An unknown name gets neither, and then
        // nothing below runs.
        var res = model.Name switch
        {
            "refresh" => new FuncStruct() { EnableDevice = model => { SelectDevice = model; GainSwitch.IsClickAction = true; }, DisableDevice = DevOperateRelevantMethod.Instance.DisableGainPattern, Name = GetResourceString("Combo_Group_Update") },
            "ProgramLockOn" => new FuncStruct() { EnableDevice = model => { DevLock.GetInstance().ProgramLockOnAndOff(model, byte.Parse(model.OperateState)); }, DisableDevice = DevOperateRelevantMethod.Instance.ProgramLockOff, Name = GetResourceString("Combo_Device_Lock_On") },
            "ProgramLockOff" => new FuncStruct { EnableDevice = model => { DevLock.GetInstance().ProgramLockOnAndOff(model, byte.Parse(model.OperateState)); }, DisableDevice = DevOperateRelevantMethod.Instance.ProgramLockOff, Name = GetResourceString("Combo_Device_Lock_Off") },
            "PatternEnable" => new FuncStruct { EnableDevice = DevOperateRelevantMethod.Instance.EnableGainPattern, DisableDevice = DevOperateRelevantMethod.Instance.DisableGainPattern, Name = model.Value },
            "Mute" => new FuncStruct() { EnableDevice = DevOperateRelevantMethod.Instance.OpenMute, DisableDevice = DevOperateRelevantMethod.Instance.CloseMute, Name = GetResourceString("Combo_Group_Volume_Mute_OnAndOff") },
            "pow" => new FuncStruct() { EnableDevice = model => model.Pow = true, DisableDevice = model => model.Pow = false, Name = GetResourceString("Combo_Group_Source_POW") },
            "Source" => new FuncStruct { EnableDevice = (model) => model.Source = "1", DisableDevice = (model) => model.Source = "0", Name = GetResourceString("Combo_Group_Source") },
            "3DPackage" => new FuncStruct { EnableDevice = (model) => model._3DPackage = true, DisableDevice = (model) => model._3DPackage = false, Name = GetResourceString("Combo_Group_3dPackage_ON_OFF") },
            "TestMod" => new FuncStruct { EnableDevice = (model) => model.TestModEnable = true, DisableDevice = (model) => model.TestModEnable = false, Name = GetResourceString("Combo_Group_TestDataSendMod") },
            "Positive" => new FuncStruct { EnableDevice = (model) => model.DataPackageEnable = true, DisableDevice = (model) => model.DataPackageEnable = false, Name = GetResourceString("Combo_Group_TestDataSendMod_Positive") },
            "Negative" => new FuncStruct { EnableDevice = (model) => model.RDataPackageEnable = true, DisableDevice = (model) => model.RDataPackageEnable = false, Name = GetResourceString("Combo_Group_TestDataSendMod_Negative") },
            _ => new FuncStruct { EnableDevice = null, DisableDevice = null, Name = "" },
        };
        // Frequency commands are refused when IsOldVersion reports an older device among the
        // targets and DisableDeviceFunc is set.
        if (model.ID is FunctionID.frequency or FunctionID.global_freq
                      && IsOldVersion(deviceList)
                      && DisableDeviceFunc)//判断是否是1.3固件版本的设配
        {
            AppError(GetResourceString("Combo_Group_Device_Old_Warn"));
            return;
        }
        if (res != null && res.EnableDevice != null)
        {
            // The gain slider is marked before the group action; the callback below marks it again
            // once the action is done.
            EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.GainSliderEvent, EventKeys.MarkGainTo5);
            IWeakEventManager.Execute(() =>
                GroupCommand_Acton(new ViewModelStruct { DeviceList = deviceList, DeviceModel = model, DeviceLists = deviceList.ToList(), Name = res.Name }, model =>
                {
                    EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.GainSliderEvent, EventKeys.MarkGainTo1);
                    // The lock names set OperateState before the enable action runs at the end, so
                    // its byte.Parse reads the enable or disable value. PatternEnable calls its
                    // enable action here and again below.
                    switch (model.Name)
                    {
                        case "PatternEnable":
                            res.EnableDevice?.Invoke(model);
                            break;
                        case "ProgramLockOn":
                            model.OperateState = ((byte)Enum_SelfOccupation.DeviceLockEnable).ToString();
                            break;
                        case "ProgramLockOff":
                            model.OperateState = ((byte)Enum_SelfOccupation.DeviceLockDisable).ToString();
                            break;
                        default:
                            break;
                    }
                    // The time server value is copied from the row to every chosen row with the
                    // same project file.
                    List<DeviceMenuModel> devices = this.DevMenu.Where(item => item.DevTelated?.IsChoice == true && item.PrjFile == model.PrjFile).ToList();
                    GainSwitch.ShowGain(model.DevInfo_Guid, model.GainValue);
                    // The 2D/3D commands skip the success notice; every other command shows it.
                    if (model.Name != "2DTo3D" && model.Name != "3DTo2D")
                        NotifyService.Notify(true, GetResourceString("Log_ExecSuccess"), true);
                    res.EnableDevice?.Invoke(model);
                    devices.ForEach(item => item.TimeServer = model.TimeServer);
                    model.IsSelect = true;
                    success?.Invoke();
                }, DevOperateRelevantMethod.Instance.IMCheck, 1200));
        }
        else if (res != null && res.DisableDevice != null)
        {
            // This callback works on the row that started the command, the outer model, not on its
            // own argument.
            GroupCommand_Acton(new ViewModelStruct { DeviceList = deviceList, DeviceModel = model, DeviceLists = deviceList.ToList(), Name = res.Name }, mode =>
             {
                 switch (model.Name)
                 {
                     case "ProgramLockOn":
                         model.OperateState = ((byte)Enum_SelfOccupation.DeviceLockEnable).ToString();
                         break;
                     case "ProgramLockOff":
                         model.OperateState = ((byte)Enum_SelfOccupation.DeviceLockDisable).ToString();
                         break;
                     default:
                         break;
                 }
                 List<DeviceMenuModel> devices = this.DevMenu.Where(item => item.DevTelated?.IsChoice == true && item.PrjFile == model.PrjFile).ToList();
                 res.DisableDevice?.Invoke(model);
                 devices.ForEach(item => item.TimeServer = model.TimeServer);
                 model.IsSelect = true;
                 success?.Invoke();
             }, DevOperateRelevantMethod.Instance.IMCheck, 1200);
        }
    }

    /// <summary>
    /// 根据guid查询菜单对象
    /// </summary>
    private DeviceMenuModel GetDeviceModel(IList<DeviceMenuModel> list, string guid)
    {
        // A single-item list returns its item whatever the guid; otherwise the first row whose
        // DevTelated guid matches is returned, or null.
        if (list.Count == 1) return list.First();
        return list.FirstOrDefault(item => item.DevTelated?.Guid == guid);
    }

    /// <summary>
    /// 每次选择菜单判断校验客户ID
    /// </summary>
    /// <param name="guid"></param>
    public void RefreshCustomerVerifyStatus(string guid)
    {
        // 先判断是否获取到了OriginMonitorPath
        if (string.IsNullOrEmpty(FileterHelper.OriginMonitorPath))
        {
            // With no origin monitor path yet, the pending message is shown and a home page dialog
            // is raised with a new global parameter object, the guid and an empty string.
            var globalParam = new DevGlobalParam();
            globalParam.SaveDataGuid = Guid.NewGuid().ToString();

            // 使用 PendingVerification 提示等待校验
            var message = orderString(AppPathHelper.GetPendingVerificationMessageJson(), '.');
            DetailsViewModel.GetInstance()?.SetCustomerIdMessage(guid, message);
            EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.HomePageDialogEvent, EventKeys.HomePageDialogEvent, new object[] { globalParam, guid, "" });
            System.Diagnostics.Debug.WriteLine($"[DIAGNOSTIC-REAL] Triggering HomePageDialogEvent for guid={guid}");
            return;
        }
        // The lookup uses the guid as the home key and the selected device's interface ID plus IP
        // as the menu key, so SelectDevice must be set. An ordinary device qualifies; any other
        // qualifies only while the main TCP is connected and the PC address equals its IP.
        if (HomeDevicesDico.TryGetValue(guid, out ConcurrentDictionary<string, DeviceMenuModel>? menus) &&
            menus.TryGetValue(SelectDevice.NetworkInterfaceId + SelectDevice.IP, out DeviceMenuModel? value) &&
            (value.DevRelated?.NetType?.ProductionType == ProductionType.Ordinary ||
            (DevOperateRelevantMethod.Instance.TcpMain.NetworkState == Enum_DEVSTATE.Connect && NetDeviceScanner.GetInstance().Utils.GetPcEthInfo().Item1 == SelectDevice.IP)))
        {
            // The device's own customer ID text is used when present, otherwise a
            // pending-verification JSON. Either one is then read as a CustomerResult.
            string message = string.IsNullOrEmpty(value.DevMess?.SoftwareCustomerId)
                ? Newtonsoft.Json.JsonConvert.SerializeObject(new { key = MonitorConstant.PendingVerification, Args = new object[] { } })
                : value.DevMess.SoftwareCustomerId;

            if (value.DevTelated != null)
            {
                value.DevTelated.CustomerResult = Newtonsoft.Json.JsonConvert.DeserializeObject<CustomerResult>(message);
            }
            DetailsViewModel.GetInstance()?.SetCustomerIdMessage(value.DevMess?.HomePageGuid, message);
            return;
        }
    }

    /// <summary>
    /// 监控软件客户ID即时校验
    /// </summary>
    private void InitializeSoftwareCustomerIdStatus()
    {
        System.Diagnostics.Debug.WriteLine($"[CUSTOMERID-OUTPUT] InitializeSoftwareCustomerIdStatus called");

        // 先取消之前可能存在的订阅
        EventManager.MessageInstance.UnsubscribeFromEvent(EventKeys.SoftwareCustomerIdHadChanged);

        // 直接订阅软件客户ID变更事件
        EventManager.MessageInstance.SubscribeToEvent(EventKeys.SoftwareCustomerIdHadChanged, OnSoftwareCustomerIdChanged);

        // 设置初始状态为等待校验中
        string guid = SelectDevice?.Guid;
        // The selected row's guid, or null when nothing is selected, gets the pending message.
        var message = orderString(AppPathHelper.GetPendingVerificationMessageJson(), '.');

        // 如果已经校验过了，但GlobalParam还没准备好，尝试重新获取
        if (PRESSkin.Instance.GlobalParam == null)
        {
            // 反射访问私有字段
            var field = typeof(PRESSkin).GetField("globalParam",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance);

            // The private field is checked only for existence. The value comes from the public
            // GlobalParam property, and it is assigned back only when that value is non-null.
            if (field != null)
            {
                var globalParamProperty = typeof(PRESSkin).GetProperty("GlobalParam");
                if (globalParamProperty != null)
                {
                    var globalParam = globalParamProperty.GetValue(PRESSkin.Instance) as DevGlobalParam;
                    if (globalParam != null)
                    {
                        System.Diagnostics.Debug.WriteLine($"[CUSTOMERID-OUTPUT] Found GlobalParam with CustomerID: {globalParam.CustomerID}");
                        PRESSkin.Instance.GlobalParam = globalParam;
                    }
                }
            }

            System.Diagnostics.Debug.WriteLine($"[CUSTOMERID-OUTPUT] InitializeSoftwareCustomerIdStatus: GlobalParam is null, but we're subscribed to events");
        }

        DetailsViewModel.GetInstance()?.SetCustomerIdMessage(guid, message);
    }

    /// <summary>
    /// 软件客户ID更改事件处理
    /// </summary>
    private void OnSoftwareCustomerIdChanged(string key, string message)
    {
        // 添加一条固定日志，确认事件处理方法是否被调用
        System.Diagnostics.Debug.WriteLine($"[CUSTOMERID-OUTPUT] OnSoftwareCustomerIdChanged called with key={key}, message={message}");
    }
    #endregion

    #region 功能区-首页
    private bool OpenConnect(Enum_ConnectType tppe, DevRelatedInfo devInfo)
    {
        // Notifies the main menu with the link type and IP, and records the device as TargetDev
        // before the socket state is read.
        EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.MainMenuMsg, tppe, devInfo.Ip);
        TargetDev = devInfo;
        LoggerHelper.Info($"Open {tppe} - {devInfo.Ip}");
        return DevOperate.SocketState.Open == DevOperateRelevantMethod.Instance.GetCurConnectState(tppe, devInfo.Ip);
    }
    private void CloseConnect(Enum_ConnectType tppe, DevRelatedInfo devInfo)
    {
        EventManager.MessageInstance.SendMessage(MessageSourceClass.DeviceMenu, EventKeys.MainMenuMsg, tppe, devInfo.Ip);
        // TargetDev is cleared only when it points at this IP.
        if (TargetDev is not null && TargetDev.Ip.Equals(devInfo.Ip))
            TargetDev = null;
        // The info read is ended for TCP before the handler is removed, so its end state is
        // handled once more. The close task is not awaited.
        DataReceive_InfRead(Enum_InfReadState.IfReadEndTCP);
        DevOperateRelevantMethod.Instance.DataReceive_InfRead -= DataReceive_InfRead;
        DevOperateRelevantMethod.Instance.CloseConnection(devInfo.Ip);
    }
    /// <summary>
    /// The IP window's new address for the row of that guid: the device's CH9121 configuration is
    /// written (IPUpdateOpr, mask and gateway kept), then the row takes the address and its link
    /// moves there.
    /// </summary>
    private async void IpUpdateMethod(string guid, string ip)
    {
        // Returns when the row, its related record or its network record is missing.
        DeviceMenuModel model = DeviceList.FirstOrDefault(item => item.Guid == guid);
        NetDev netDev = model?.DevRelated?.netDev;
        if (netDev is null) return;
        // If any device already has the new IP, nothing changes, so two entries never end up with
        // the same address.
        if (DeviceList.Any(item => ip.Equals(item.IP)))
            return;
        bool written = false;
        // The flag is set by IPUpdateOpr's callback. A false result shows an error and leaves the
        // row's address untouched.
        await new IPUpdateOpr((result, param) => written = result).ModifyDeviceIP(new NetDev { MAC = netDev.MAC, ip = ip, mask = netDev.SubnetMask, gw = netDev.Gateway });
        if (!written)
        {
            HandleError($"{model.DevInfo_Name}({model.IP}):" + GetResourceString("IpSetting_UpdateIpEndErr"));
            return;
        }
        // The device's part model moves to the new address with it.
        string old = model.IP;
        model.IP = netDev.IP = ip;
        if (model.DevRelated.DevBaseMode.DevPartModel.TryRemove(old, out DevOperate.DevPartModel part))
            model.DevRelated.DevBaseMode.DevPartModel[ip] = part;
        // The device answers at its new address only: its old link is closed and it is linked there.
        await DevOperateRelevantMethod.Instance.CloseConnection(old);
        // If no connection can be opened at the new address, the row shows Offline.
        if (await DevOperateRelevantMethod.Instance.GetConnection(ip) == null)
            model.ConnectState = ConnectState.Offline;
    }
    /// <summary>
    /// 设备解锁
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    private bool DeviceUnLock(string guid)
    {
        List<string> arr = new();
        foreach (var item in ItemSource)
        {
            if (HomeDevicesDico.TryGetValue(item, out ConcurrentDictionary<string, DeviceMenuModel>? value))
            {
                var list = GetAllDevice(value.Values.ToList());
                list.ForEach(item =>
                {
                    // Across every home, each leaf whose origin monitor source is APP is collected
                    // and reset to DEFAULT locally before the write is sent.
                    if (item.OriginMonitorMess is not null && item.OriginMonitorMess.SourceStatus == Enum_DEV_SELECT_SOURCE.APP)
                    {
                        arr.Add(item.Guid);
                        item.OriginMonitorMess.SourceStatus = Enum_DEV_SELECT_SOURCE.DEFAULT;
                    };
                });
            }
            ;
        }

        if (arr.Count > 0)
        {
            // Blocks on the write's result. On success its callback cancels repeated sends of the
            // recall ID for the given guid.
            var cmd = MCommand.Instance.PalsarWriteRegisterWithResult(
                arr.ToArray(),
                ModeRegisterEnum.devSelect,
                ((ushort)Enum_DEV_SELECT_SOURCE.APP).ToString(),
                ORIGINROLE,
                FileterHelper.OriginMonitorPath,
                (mses, state) => {
                    if (state == Enum_DataState.Success)
                    {
                        //取消已发锁定命令的RecallID 
                        MCommand.Instance.CancleRecallIDReapetedSend(guid);
                    }
                }).Result;

            // A failed write is logged and reported, and the method returns false. With nothing
            // collected the method returns true without writing.
            if (cmd.state != Enum_DataState.Success)
            {
                LoggerHelper.Info($"DeviceMenuViewModel.DeviceUnLock, state:{cmd.state}");
                HandleError(GetResourceString("Message_Send_Origin_Mess_Fail"), true);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 获取所有设备
    /// </summary>
    /// <param name="deviceMenus">菜单列表</param>
    /// <param name="Results">结果列表</param>
    /// <returns></returns>
    private IList<DeviceMenuModel> GetAllDevice(IList<DeviceMenuModel> deviceMenus, IList<DeviceMenuModel>? Results = null)
    {
        // The same Results list is shared by every recursive call, so leaves from all levels
        // collect in one list.
        Results ??= new List<DeviceMenuModel>();
        deviceMenus.ToList()
            .ForEach(item =>
            {
                if (item.IsParent)
                {
                    // Parents are never added themselves; only their leaves are.
                    GetAllDevice(item.ListModel, Results);
                }
                else
                {
                    // Only an explicit false excludes a leaf. For example, children A with choice
                    // true, B with false and C without DevTelated give [A, C].
                    if (item.DevTelated?.IsChoice == false) return;
                    Results.Add(item);
                }
            });
        return Results;
    }

    #endregion

    #region 功能区-首页增益
    private void Gain_ChangedEvent(string obj)
    {
        if (SelectDevice is null) return;
        // One gain string is written to the selected row, its related record and ProductModel.
        // Nothing happens when no row is selected.
        SelectDevice.GainValue = SelectDevice.DevRelated.GainValue = ProductModel.Gain = obj;
    }
    private void ExecuteGainCommand(object sender)
    {
        if (sender is DeviceMenuModel) return;
        // A false result from GainMethod is only logged.
        var sliderFalg = DevOperateRelevantMethod.Instance.GainMethod(sender);
        if (sliderFalg == false)
            LoggerHelper.Info($"DeviceMenuViewModel.ExecuteGainCommand, sliderFalg == false");
    }
    private void MainGainTiemMethod(object sender, ElapsedEventArgs e)
    {
        if (sender is DeviceMenuModel) return;
        // The timer is cleared at once, so each arming sends one update.
        AppTimeManage.GetInstance().ClearTimer("MainGainTiem");
        // Horizontal and UpDown linkage use the "horizontalGain" ID and the h_global_gain
        // register; every other linkage uses "gain" and global_gain.
        string? id = GainSwitch.GainLinkageType switch
        {
            GainLinkageState.Horizontal or GainLinkageState.UpDown => "horizontalGain",
            _ => "gain",
        };
        ModeRegisterEnum @enum = GainSwitch.GainLinkageType switch
        {
            GainLinkageState.Horizontal or GainLinkageState.UpDown => ModeRegisterEnum.h_global_gain,
            _ => ModeRegisterEnum.global_gain,
        };
        // Max, min and read value all carry the selected device's current gain, so exactly that
        // value is sent.
        DeviceMenuModel temp = new()
        {
            ID = id,
            Modegroupint = @enum,
            MaxValue = SelectDevice.DevRelated.GainValue,
            MinValue = SelectDevice.DevRelated.GainValue,
            MReadValue = SelectDevice.DevRelated.GainValue
        };
        DevOperateRelevantMethod.Instance.GainMainMethod(temp);
    }
    #endregion

    #region 功能区-群控
    /// <summary>
    /// The group control: the linked devices chosen, the home page left, and the group screen
    /// opened on the chosen devices.
    /// </summary>
    private void ExecuteGroupCommand()
    {
        // GroupCommand_Actons runs before the home page is navigated to and the group dialog is
        // opened.
        GroupCommand_Actons();
        NavigateToHome(new NavigationParameters());
        // The dialog gets the rows whose DevTelated is chosen under the "group" key, and no result
        // callback is given.
        _dialogService.ShowDialog(nameof(Views.Wins.Group.GroupPinView), new DialogParameters { { "group", DeviceList.Where(item => item.DevTelated?.IsChoice == true).ToList() } }, null);
    }
    #endregion

    #region 导航
    /// <summary>
    /// 导航跳转首页
    /// </summary>
    /// <param name="parameters"></param>
    private void NavigateToHome(IParameters parameters)
    {
        // The given parameters are not passed on; the other overload is called with a new guid.
        NavigateToHome(Guid.NewGuid().ToString());
    }
    /// <summary>
    /// 导航跳转首页
    /// </summary>
    /// <param name="guid"></param>
    private void NavigateToHome(string guid)
    {
        NavigationParameters paramters = new()
        {
            { "Value", 1 }
        };
        // The region is resolved the same way as in Navigate, but for HomeRegion, and its views
        // are removed before navigating.
        IRegion region = _container.IsRegionManagerRegistered ? _container.Resolve<IRegionManager>().Regions["HomeRegion"] : _container.Resolve<ReflectionViewModel>().ReflectionModel.ElementList[2].HomePageInfo.RegionManager.Regions["HomeRegion"];
        if (region.Views.Any())
            region.RemoveAll();
        // 右下角连接按钮引起的赋值问题
        AppVariable.IF_READ_SUCCESS = false;
        // The read success flag is reset and the TCP info read is ended before HomeView is
        // requested with Value 1.
        DataReceive_InfRead(Enum_InfReadState.IfReadEndTCP);
        region.RequestNavigate("HomeView", paramters);
    }
    /// <summary>
    /// 离开页面
    /// </summary>
    /// <param name="navigationContext"></param>
    public override void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }
    #endregion
}
