/*
 * Backs a dialog for one wired microphone whose device id arrives as the "guid" parameter. Opening
 * it reads the connected, non-offline device list, takes that device's pair mode and rebuilds
 * MeetingMenuList through MeetingMenuHelpers. Two handlers added in the constructor, for
 * PairModeChangedEvent and GlobalEvents.MeetingDataChangeEvent, rebuild the menu when that
 * device's mode changes, and OnDialogClosed releases both. Clicking a menu item toggles its text
 * between 解绑 and 无线连接 and sends the matching pairing request through devManageAPI. Clicks use the
 * device list loaded at open, so OnDialogOpened has to run before any click.
 */
using Calvonia.Modules.Models.Meeting;
using DevOperate;
using HandyControl.Controls;
using Mconsole.Commom;
using Mconsole.Modules.Models.Meeting;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one wired microphone's menu; it follows the host whose id is in guid and
    /// keeps the menu in step with that host's single/multiple display mode. A dialog: its opener
    /// hands the host's guid in ("guid").
    /// </summary>
    public class WiredMicManagementViewModel : MeetingDataBase, IDialogAware
    {
        #region 属性

        private DelegateCommand<MeetingMenuBase> _clickCommand;
        public DelegateCommand<MeetingMenuBase> ClickCommand
        {
            get { return _clickCommand; }
        }

        private PairMode _pairMode;

        /// <summary>
        /// 单显示/多显示
        /// </summary>
        public PairMode PairMode
        {
            get { return _pairMode; }
            set { _pairMode = value; }
        }   

        public string guid { get; set; }

        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Kept so that OnDialogClosed can remove exactly this PairModeChangedEvent subscription by
        /// its token.
        /// </summary>
        private readonly SubscriptionToken _pairModeToken;

        #endregion

        #region 构造方法

        public WiredMicManagementViewModel(IEventAggregator eventAggregator)
        {

            #region 赋初值

            _eventAggregator = eventAggregator; 

            _clickCommand = new DelegateCommand<MeetingMenuBase>(Click);

            // 事件-单显示/多显示改变
            _pairModeToken = _eventAggregator
                .GetEvent<Events.PairModeChangedEvent>()
                .Subscribe(MeetingHelper_PairModeChangedEvent);

            // 事件-会场数据改变
            GlobalEvents.MeetingDataChangeEvent += GlobalEvents_MeetingDataChangeEvent;

            #endregion
        }

        /// <summary>
        /// 单显示/多显示
        /// </summary>
        private void DataReceive_PairModeChangeEvent()
        {
            // Refreshes deviceInfoList as a snapshot of the devices that are not offline;
            // ExecutePairingCommandAsync later filters this same snapshot, so a click sees the
            // state as of the last refresh here.
            deviceInfoList = devManageAPI.ConnectedDevList().Where(x => x.status != dev_status.offline).ToList();
            // The device whose dev_guid equals guid is expected to be in the snapshot, because
            // pair_mode is read from the match without a null check.
            PairMode = deviceInfoList.FirstOrDefault(x => x.dev_guid == guid).pair_mode;
            // The helper gets both the mode and the current list, and its result replaces
            // MeetingMenuList.
            MeetingMenuList = new MeetingMenuHelpers().WiredMicManagementViewModel(PairMode, MeetingMenuList);
        }

        /// <summary>
        /// 单显示/多显示
        /// </summary>
        private void MeetingHelper_PairModeChangedEvent(string key, PairMode pairMode)
        {
            // PairModeChangedEvent is raised for any device, so only the device this dialog
            // follows is acted on; the new mode comes in the payload and the device list is not
            // reloaded.
            if (key == guid)
            {
                PairMode = pairMode;
                MeetingMenuList = new MeetingMenuHelpers().WiredMicManagementViewModel(PairMode, MeetingMenuList);
            }
        }

        /// <summary>
        /// 会场数据改变 - 获取当前主机分组数据-> 判断当前主机是否发生变化-> 更新所有会场的菜单信息
        /// </summary>
        /// <param name="key"></param>
        private void GlobalEvents_MeetingDataChangeEvent(string key)
        {
            // The host is looked up by guid in globalInfo's meeting data rather than by key, and
            // nothing happens if no host matches.
            Host host = globalInfo.Meeting.HostList.FirstOrDefault(b => b.Device.Guid == guid);
            if (host != null)
            {
                PairMode mode = host.PairMode;
                // Rebuilds only on a real change: with PairMode Single and the host now Different,
                // the menu is rebuilt with Different and that mode is stored, so a later event
                // still carrying Different does nothing.
                if (mode != PairMode)
                {
                    MeetingMenuList = new MeetingMenuHelpers().WiredMicManagementViewModel(mode, MeetingMenuList);
                    PairMode = host.PairMode;
                }
            } 
        }

        /// <summary>
        /// 窗体打开事件
        /// </summary>
        /// <param name="mmb"></param>
        private async void Click(MeetingMenuBase mmb)
        {
            await ExecutePairingCommandAsync(mmb);
        }

        /// <summary>
        /// 执行配对命令
        /// </summary>
        private async Task ExecutePairingCommandAsync(MeetingMenuBase mmb)
        {
            try
            {
                // Every other online host whose mode is not Single; only the 无线连接 branch sends
                // these codes.
                List<string> leaders = deviceInfoList.Where(x =>
                    x.dev_guid != guid &&
                    x.pair_mode != PairMode.Single &&
                    x.type == "host" &&
                    x.status != dev_status.offline
                ).Select(m => m.dev_guid).ToList();
                
                // 将字符串数组转换为字节数组
                devcode[] codes = leaders.Select(x => new devcode(x)).ToArray();

                // 更新/恢复菜单项文本
                mmb.IsSelected = !mmb.IsSelected;
                // Toggle: 解绑 becomes 无线连接 and any other text becomes 解绑; the branch below follows
                // the new text, not the old one.
                mmb.MenuText = mmb.MenuText == "解绑" ? "无线连接" : "解绑";

                // Now 解绑: this microphone is paired in Single mode to the first online host in
                // Different mode.
                if (mmb.MenuText == "解绑")
                {
                    // hostGuid is null when no online host is in Different mode, and the call below
                    // still runs with it.
                    string hostGuid = deviceInfoList.FirstOrDefault(x => x.type == "host" && x.status == dev_status.online && x.pair_mode == PairMode.Different)?.dev_guid;
                    var res = devManageAPI.pairMode(hostGuid, new devcode[] { new devcode(guid) }, PairMode.Single);
                    // If that request reports SN_NON_EIXST, the same request is retried once
                    // against the first device in the snapshot, whatever its type.
                    if (res.errcode == Errcode.HttpErrcode.SN_NON_EIXST)
                    {
                        var item = deviceInfoList.FirstOrDefault(x => x.status != dev_status.offline);
                        if (item != null)
                        {
                            devManageAPI.pairMode(item.dev_guid, new devcode[] { new devcode(guid) }, PairMode.Single);
                        }
                    }
                    foreach (var item in MeetingMenuList)
                    {
                        item.IsPartialSelected = false;
                        if (item.Name == "SEAT DOWN")
                            item.IsSelected = false;
                    }
                }
                else
                {
                    // Now 无线连接: USB use is stopped under the SEAT DOWN item's name (null if the
                    // menu has no such item), then this device is set to Different mode with the
                    // leaders as its codes.
                    devManageAPI.stopUsb(guid, MeetingMenuList.FirstOrDefault(x => x.Name == "SEAT DOWN")?.Name);
                    devManageAPI.pairMode(guid, codes, PairMode.Different);//多显示
                }
            }
            catch (Exception ex)
            {
                // A failure is shown as a global error toast, written to the console and logged;
                // the toggle of IsSelected and MenuText made above stays in place.
                Growl.ErrorGlobal("ExecutePairingCommandAsync：" + ex.Message);
                Console.WriteLine($"[ERROR] ExecutePairingCommandAsync: {ex}");
                AppHelper.LogHelper.Error("ExecutePairingCommandAsync：" + ex.Message);
            }
        }

        #endregion

        #region 公共方法

        public string Title => "WiredMicManagementView";

        public event Action<IDialogResult> RequestClose;

        public bool CanCloseDialog() => true;

        /// <summary>
        /// The host's guid is handed in; the menu is built from that host's display mode.
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            // guid must be set before the refresh, which looks the device up by it.
            guid = parameters.GetValue<string>("guid");
            DataReceive_PairModeChangeEvent();
        }

        /// <summary>
        /// The handlers the constructor added are released.
        /// </summary>
        public void OnDialogClosed()
        {
            _eventAggregator.GetEvent<Events.PairModeChangedEvent>().Unsubscribe(_pairModeToken);
            GlobalEvents.MeetingDataChangeEvent -= GlobalEvents_MeetingDataChangeEvent;
        }

        #endregion

        #region 方法


        private MeetingMenuBase meetingMenuBase;
        #endregion
    }
}
