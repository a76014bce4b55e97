/*
 * Drives the management page for one wireless host. Initialize takes the host's id, loads the
 * online USB-relay devices into deviceInfoList and builds MeetingMenuList from that host's pair
 * mode. A menu click toggles an item between 绑定 and 解绑 and records or clears the SEAT DOWN USB
 * bundle for the current meeting in ForceUsbInfoList. It then sends Single or Different pairing
 * through devManageAPI and publishes PairModeChangedEvent on success, so subscribers that filter
 * on the same id, this one included, rebuild their menus. Group selection maps GroupNoList
 * positions to group numbers and relays them through globalInfo, while
 * WirelessHostPointChangeEvent moves the selection to match the host's group; clicks read
 * deviceInfoList, so Initialize has to run first.
 */
using Calvonia.Modules.Models.Meeting;
using DevOperate;
using HandyControl.Controls;
using Mconsole.Commom;
using Mconsole.Commom.Utils;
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
    public partial class WirelessHostManagementViewModel : MeetingDataBase
    {
        #region 属性

        private readonly IDialogService _dialogService;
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

        private int _groupNo;
        public int GroupNo
        {
            get { return _groupNo; }
            set
            {
                SetProperty(ref _groupNo, value);
            }
        }

        private DelegateCommand _selectionChangedCommand;
        public DelegateCommand SelectionChangedCommand
        {
            get { return _selectionChangedCommand; }
        }

        private List<string> _groupNoList;
        /// <summary>
        /// The position equals the group number: index 0 is 未设置 and index n is "n组" for n from 1 to
        /// 8, so IndexOf("3组") gives 3, and the handlers below rely on this.
        /// </summary>
        public List<string> GroupNoList
        {
            get { return _groupNoList; }
            set { _groupNoList = value; }
        }

        public string Guid { get; set; }

        /// <summary>
        /// Group number read from the host on the previous port-change event; a value above 0 lets
        /// the next event reset the grouping first.
        /// </summary>
        private int OldVal { get; set; }

        private string _selectedItem;
        public string SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                SetProperty(ref _selectedItem, value);
            }
        }

        private readonly IEventAggregator _eventAggregator;
        private bool _setGroupNo;
        private MeetingMenuBase _meetingMenuBase;
        #endregion

        #region 构造方法

        public WirelessHostManagementViewModel(IDialogService dialogService, IEventAggregator eventAggregator)
        {

            #region 赋初值

            _dialogService = dialogService;
            _eventAggregator = eventAggregator;

            _clickCommand = new DelegateCommand<MeetingMenuBase>(Click);
            _selectionChangedCommand = new DelegateCommand(ExecuteSelectionChangedCommand);
            // "未设置", then the groups as "N组", the form the handlers read a group's number from.
            GroupNoList = new List<string> { "未设置" }.Concat(Enumerable.Range(1, 8).Select(n => n + "组")).ToList();

            // 事件-主机端口改变时
            _eventAggregator.GetEvent<Events.WirelessHostPointChangeEvent>().Subscribe(DataReceive_WirelessHostPointChangeEvent);

            // 事件-单显示/多显示
            _eventAggregator.GetEvent<Events.PairModeChangedEvent>().Subscribe(MeetingHelper_PairModeChangedEvent);

            // 事件-会场数据改变
            GlobalEvents.MeetingDataChangeEvent += GlobalEvents_MeetingDataChangeEvent;

            #endregion
        }

        /// <summary>
        /// 主机端口改变时
        /// </summary>
        /// <param name="key"></param>
        private async void DataReceive_WirelessHostPointChangeEvent(string key)
        {
            // Events for other hosts are ignored.
            if (key == guid)
            {
                try
                {
                    // Only when a group was recorded last time and the host still reports one
                    // above 0 is its GroupNo reset to "0" and the relay grouping redone from the
                    // current selection.
                    if (OldVal > 0)
                    {
                        var keyValue = globalInfo.Meeting.HostList.FirstOrDefault(x => x.Device.Guid == key)?.GroupNo;
                        if (keyValue != null && keyValue.ToInt() > 0)
                        {
                            globalInfo.Meeting.HostList.FirstOrDefault(x => x.Device.Guid == key).GroupNo = "0";
                            // IndexOf gives the group number, so "5组" is sent as "5" with a
                            // secinsert command; a selection not in GroupNoList gives -1, and then
                            // "invalid" is sent, followed by secinsert and then unsetgroup.
                            var selVal = GroupNoList.IndexOf(SelectedItem);
                            if (selVal > -1)
                            {
                                globalInfo.RelayDeviceGrouping(key, selVal.ToString(), "");
                                await ControlCommunication.GroupAsync(key, globalInfo.Meeting.HostCodeForceStr, "secinsert");
                            }
                            else
                            {
                                globalInfo.RelayDeviceGrouping(key, "invalid", "");
                                await ControlCommunication.GroupAsync(key, globalInfo.Meeting.HostCodeForceStr, "secinsert");
                                await ControlCommunication.GroupAsync(key, globalInfo.Meeting.HostCodeForceStr, "unsetgroup");
                            }
                        }
                    }
                    // The list position is the host's GroupNo plus one, so GroupNo "0" selects
                    // "1组" and "7" selects "8组"; if no host matches, the nullable sum is null and
                    // val is 0, which selects 未设置.
                    int val = globalInfo.Meeting.HostList.FirstOrDefault(x => x.Device.Guid == key)?.GroupNo.ToInt() + 1 ?? 0;

                    // Read after any reset above, so it holds the host's current GroupNo for the
                    // next event's check.
                    OldVal = globalInfo.Meeting.HostList.FirstOrDefault(x => x.Device.Guid == key)?.GroupNo.ToInt() ?? 0;
                    SelectedItem = val == 0 ? "未设置" : GroupNoList[val];
                }
                catch (Exception ex)
                {
                    AppHelper.LogHelper.Error(ex.ToString());
                }
            }
        }

        /// <summary>
        /// The page opened for a host (its guid the parameter): the menu is built from that host's
        /// display mode.
        /// </summary>
        public void Initialize(object parameter)
        {
            // The parameter is cast with as, so anything other than a string leaves Guid null.
            Guid = parameter as string;
            DataReceive_PairModeChangeEvent();
        }

        /// <summary>
        /// 单显示/多显示
        /// </summary>
        private void DataReceive_PairModeChangeEvent()
        {
            // Only USB_RELAY devices that are not offline are kept; later clicks filter this
            // snapshot, and the device whose dev_guid equals guid must be in it, because its
            // pair_mode is read directly.
            deviceInfoList = devManageAPI.ConnectedDevList(SingleType.USB_RELAY).Where(x => x.status != dev_status.offline).ToList();
            PairMode = deviceInfoList.FirstOrDefault(x => x.dev_guid == guid).pair_mode;
            MeetingMenuList = new MeetingMenuHelpers().WirelessHostManagementViewModel(PairMode, MeetingMenuList);
        }

        /// <summary>
        /// 单显示/多显示
        /// </summary>
        private void MeetingHelper_PairModeChangedEvent(string key, PairMode pairMode)
        {
            // Also receives the events this class publishes after a successful pairing, so the
            // menu follows the mode the device accepted.
            if (key == guid)
            {
                PairMode = pairMode;
                MeetingMenuList = new MeetingMenuHelpers().WirelessHostManagementViewModel(PairMode, MeetingMenuList);
            }
        }

        /// <summary>
        /// 会场数据改变 - 获取当前主机分组数据-> 判断当前主机是否发生变化-> 更新所有会场的菜单信息
        /// </summary>
        /// <param name="key"></param>
        private void GlobalEvents_MeetingDataChangeEvent(string key)
        {
            // The host is looked up by guid in the meeting's HostList rather than by key.
            Host host = globalInfo.Meeting.HostList.FirstOrDefault(b => b.Device.Guid == guid);
            if (host != null)
            {
                PairMode mode = host.PairMode;
                if (mode != PairMode)
                {
                    MeetingMenuList = new MeetingMenuHelpers().WirelessHostManagementViewModel(mode, MeetingMenuList);
                    PairMode = host.PairMode;
                    // The menu is rebuilt again once for each entry in the host's DisplayList,
                    // each time from the same mode and the list just produced.
                    foreach (Display vo in host.DisplayList)
                    {
                        MeetingMenuList = new MeetingMenuHelpers().WirelessHostManagementViewModel(mode, MeetingMenuList);
                    }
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
                // Codes sent with either pairing: every other online device that is a host, or a
                // display whose username is not "-", and that is not in Different mode unless its
                // username is not "-". For example, a host in Different mode with username "-" is
                // left out, while a host in Single mode with "-" is kept.
                var leaders = deviceInfoList.Where(x =>
                    x.dev_guid != guid &&
                        (
                            x.pair_mode != PairMode.Different
                            || (x.pair_mode == PairMode.Different && x.username != "-")
                        ) &&
                        (
                            x.type == "host"
                            || (x.type == "display" && x.username != "-")
                        ) &&
                        x.status != dev_status.offline
                ).Select(m => m.dev_guid).ToList();

                //把字符串数组转换为字节数组
                devcode[] codes = leaders.Select(x => new devcode(x)).ToArray();
                devcode code = new devcode(guid);

                // 更新/恢复菜单项文本
                mmb.IsSelected = !mmb.IsSelected;
                // Toggle: 绑定 becomes 解绑 and any other text becomes 绑定; IsSelected is flipped as
                // well, and the key built next from it picks the switch case.
                mmb.MenuText = mmb.MenuText == "绑定" ? "解绑" : "绑定";

                var key = $"{mmb.Name}__{(mmb.IsSelected ? "true" : "false")}";
                // For SEAT DOWN only, the current meeting's ForceUsbInfoList entry holds this
                // host's id while bound and an empty bundle once unbound; an entry is created only
                // when binding, never when unbinding.
                if (mmb.Name == "SEAT DOWN")
                {
                    if (mmb.IsSelected && mmb.MenuText == "解绑")
                    {
                        key = $"{mmb.Name}__true";
                        if (ForceUsbInfoList.Any(x => Meeting.MeetingID == x.meeting))
                        {
                            ForceUsbInfoList.FirstOrDefault(x => Meeting.MeetingID == x.meeting).usb_bundle = code.devGuid;
                        }
                        else
                        {
                            ForceUsbInfoList.Add(new ForceUsbInfo()
                            {
                                meeting = Meeting.MeetingID,
                                usb_bundle = code.devGuid
                            });
                        }
                    }
                    else
                    {
                        if (ForceUsbInfoList.Any(x => Meeting.MeetingID == x.meeting))
                        {
                            ForceUsbInfoList.FirstOrDefault(x => Meeting.MeetingID == x.meeting).usb_bundle = "";
                        }
                    }
                }
                // Items whose names are not listed match no case, so no request is sent and only
                // the toggle remains.
                switch (key)
                {
                    // Binding: Substring drops the 6-character "__true" suffix, so "WIRELESS
                    // UP__true" gives "WIRELESS UP"; USB use for that item is stopped before
                    // Single pairing is requested.
                    case "SEAT DOWN__true":
                    case "WIRELESS UP__true":
                    case "MOVEABLE WIRELESS UP__true":
                        //绑定
                        await devManageAPI.stopUsbAsync(guid, key.Substring(0, key.Length - 6));
                        if ((await devManageAPI.pairModeAsync(guid, codes, PairMode.Single)).errcode == Errcode.HttpErrcode.OK)
                            _eventAggregator.GetEvent<Events.PairModeChangedEvent>().Publish(guid, PairMode.Single);
                        break;
                    case "SEAT DOWN__false":
                    case "WIRELESS UP__false":
                    case "MOVEABLE WIRELESS UP__false":
                        // Unbinding is sent synchronously; the event is published only on OK, but
                        // a dialog below opens either way.
                        if (devManageAPI.pairMode(guid, codes, PairMode.Different).errcode == Errcode.HttpErrcode.OK)//多显示
                            _eventAggregator.GetEvent<Events.PairModeChangedEvent>().Publish(guid, PairMode.Different);
                        // When SEAT DOWN is unbound while another online host is in Different mode
                        // with username "-" and a "reveiver" USB device, and LogOffice2Guid is
                        // set, LogOffice2View opens with that value and IsSlotUsbBundle, and the
                        // return skips UsbPairingCheckView.
                        if (key == "SEAT DOWN__false" && deviceInfoList.Any(x => x.type == "host" && x.status == dev_status.online && x.pair_mode == PairMode.Different && x.username == "-" && x.usb_device_type == "reveiver" && x.dev_guid != guid))
                        {
                            if (LogOffice2Guid != null)
                            {
                                DialogParameters param2 = new DialogParameters();
                                param2.Add("mmb", LogOffice2Guid);
                                param2.Add("IsSlotUsbBundle", true);

                                _dialogService.ShowDialog("LogOffice2View", param2, r =>
                                {
                                    if (r.Result != ButtonResult.OK)
                                    {
                                        return;
                                    }
                                }, WindowNames.MainWindow);
                                return;
                            }
                        }
                        DialogParameters param = new DialogParameters();
                        param.Add("mmb", mmb);

                        // Otherwise the pairing check dialog opens over the main window with the
                        // clicked item.
                        _dialogService.ShowDialog("UsbPairingCheckView", param, r => { }, WindowNames.MainWindow);

                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure leaves in place the menu toggle and any ForceUsbInfoList change
                // already made.
                Growl.ErrorGlobal("ExecutePairingCommandAsync：" + ex.Message);
                Console.WriteLine($"[ERROR] ExecutePairingCommandAsync: {ex}");
                AppHelper.LogHelper.Error("ExecutePairingCommandAsync：" + ex.Message);
            }
        }

        /// <summary>
        /// 定义ExecuteSelectionChangedCommand
        /// </summary>
        private void ExecuteSelectionChangedCommand()
        {
            // Stripping 组 makes "3组" parse as 3, and its list position, also 3, is relayed; 未设置
            // does not parse and is sent as 99 together with guid.
            if (int.TryParse(SelectedItem?.Replace("组", ""), out int val))
            {
                globalInfo.RelayDeviceManageGrouping(GroupNoList.IndexOf(SelectedItem), GroupNoList);
            }
            else
            {
                globalInfo.RelayDeviceManageGrouping(99, GroupNoList, guid);
            }
        }

        #endregion

        #region 公共方法

        public new void Dispose()
        {
            // Declared with new, so it runs only when called through this type and not through a
            // base-class reference; it sends the same grouping call as selecting 未设置.
            globalInfo.RelayDeviceManageGrouping(99, GroupNoList, guid);
        }

        #endregion
    }
}
