/*
 * Builds the dialog's device rows from the device-menu rows handed in on open, folds rows that
 * share a group number into group rows, and copies a gain set on one channel to the matching
 * channel of checked online devices. OnDialogOpened fills _devices and _groupModels, both keyed by
 * guid, and ReorganizeGroups then rebuilds Groups from _groupModels. Picking or resetting a group
 * number writes the new ProGroup to the row and to its device's DevMess before regrouping. The
 * set-value commands look up each device's link info in _devices through GetRelatedInfo to send
 * the gain. The constructor's InitSource must fill Cbb_Grouplist first, because rows built on open
 * find their selected group number in it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvonia.Modules.Models;
using DevOperate;
using Mconsole.Commom.Helper;
using Mconsole.Commom.Interface;
using Mconsole.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels.Wins.Group
{
    public partial class GroupPinViewModel : WinViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Handed to each GroupModel that OnDialogOpened builds.
        /// </summary>
        private readonly IDevPresetOperated _devPresetOperated;
        private readonly IContainerProvider _container;

        public GroupPinViewModel(IEventAggregator eventAggregator, IDialogService dialogService,
            IDevPresetOperated devPresetOperated, IContainerProvider containerProvider)
        {
            this._eventAggregator = eventAggregator;
            this._dialogService = dialogService;
            this._devPresetOperated = devPresetOperated;
            this._container = containerProvider;
            // Runs before any dialog open, so the 01..08 picker entries and the commands exist
            // when rows are built.
            this.InitSource();
        }

        /// <summary>
        /// The displayed rows: device rows without a group and group rows, in the order
        /// ReorganizeGroups sets. It stays null until OnDialogOpened creates it.
        /// </summary>
        private ObservableCollection<GroupModel> _groups;

        public ObservableCollection<GroupModel> Groups
        {
            get { return _groups; }
            set { SetProperty(ref _groups, value); }
        }

        /// <summary>
        /// The screen starts on input channels.
        /// </summary>
        private Enum_Channel_Type _channelType = Enum_Channel_Type.In;

        public Enum_Channel_Type ChannelType
        {
            get { return _channelType; }
            set
            {
                SetProperty(ref _channelType, value);
                // Runs after every set, even when SetProperty found the value unchanged, so each
                // assignment rebuilds the rows.
                OnChannelTypeChange();
            }
        }

        /// <summary>
        /// Every device row built on open, keyed by guid. Grouped and ungrouped devices are both
        /// kept here, so its count is the number of devices, not the number of displayed rows.
        /// </summary>
        private Dictionary<string, GroupModel> _groupModels;

        private void OnChannelTypeChange()
        {
            ReorganizeGroups();
        }

        /// <summary>
        /// The group numbers 1 to 8 offered by each row's picker, filled once by InitSource.
        /// </summary>
        private ObservableCollection<ItemByte> _cbb_Grouplist = new ObservableCollection<ItemByte>();

        public ObservableCollection<ItemByte> Cbb_Grouplist
        {
            get { return _cbb_Grouplist; }
            set { SetProperty(ref _cbb_Grouplist, value); }
        }

        public DelegateCommand<object> GroupNoSelectionChangedCommand { get; private set; }
        public DelegateCommand<object> ResetGroupNoCommand { get; private set; }
        public DelegateCommand<object> NavigationCommand { get; private set; }
        private DelegateCommand<object> _setValueCommand;
        /// <summary>
        /// Unlike _setValueCommand, this command only reaches devices that have a group number.
        /// </summary>
        private DelegateCommand<object> _groupSetValueCommand;
        public DelegateCommand<object> SetValueCommand => _setValueCommand;
        public DelegateCommand<object> GroupSetValueCommand => _groupSetValueCommand;

        private string _deviceCountText;

        public string DeviceCountText
        {
            get { return _deviceCountText; }
            set { SetProperty(ref _deviceCountText, value); }
        }

        private string _groupCountText;

        public string GroupCountText
        {
            get { return _groupCountText; }
            set { SetProperty(ref _groupCountText, value); }
        }

        /// <summary>The link info of the device row handed in under key.</summary>
        private DevRelatedInfo GetRelatedInfo(string key)
        {
            // A null or empty key returns null without a lookup, because a Dictionary throws on a
            // null key.
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            // A guid that is not in _devices also gives null, and callers treat that as a missing
            // device.
            return _devices.TryGetValue(key, out DeviceMenuModel row) ? row.DevRelated : null;
        }

        /// <summary>The blocks of the device row handed in under key.</summary>
        private DevMess GetDeviceMess(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            return _devices.TryGetValue(key, out DeviceMenuModel row) ? row.DevMess : null;
        }

        /// <summary>
        /// The "group" parameter hands in the device menu's rows: each row with a DevMess becomes a
        /// device row keyed by the row's guid, with its own main gain and its channels; the rows are
        /// then arranged by group number (ReorganizeGroups).
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // The rows from the previous open are dropped first, so reopening the dialog does not
            // duplicate devices.
            ReleaseGroupRows();
            Groups ??= new ObservableCollection<GroupModel>();
            Groups.Clear();
            _groupModels ??= new Dictionary<string, GroupModel>();
            _groupModels.Clear();
            _devices.Clear();

            // Without a "group" parameter the lists stay empty and the count texts are not
            // updated.
            if (parameters.ContainsKey("group"))
            {

                var groups = parameters.GetValue<IEnumerable<DeviceMenuModel>>("group");
                foreach (var model in groups)
                {
                    // A row with a null guid is not stored, so the lookups below return null and
                    // the row is skipped.
                    if (model.Guid != null)
                        _devices[model.Guid] = model;
                    var devMess = GetDeviceMess(model.Guid);
                    var relatedInfo = GetRelatedInfo(model.Guid);

                    //不存在
                    if (devMess == null || relatedInfo == null)
                        continue;
                    // A device never opened on the home screen gets its blocks as the home screen builds them.
                    DevHelper.InlitDevMess(relatedInfo, devMess);

                    // SelectedItemGroup stays null when the device has no group or its number is
                    // outside 1..8. A missing main gain is replaced by an empty ProGain so the row
                    // still has a gain to bind. IsOnline is false when the singleton is null or
                    // the device's IP, with null read as "", has no client connection.
                    var vm = new GroupModel(_devPresetOperated)
                    {
                        Guid = model.Guid,
                        DeviceName = devMess.DevName,
                        DeviceMark = devMess.AMPDeviceMark,
                        FactoryName = devMess.FactoryName,
                        Status = devMess.Status,
                        GroupInfo = devMess.GroupInfo,
                        SelectedItemGroup = Cbb_Grouplist.FirstOrDefault(p => p.Value == devMess.GroupInfo?.GroupNo),
                        Preset = devMess.PresetInfo25Q64,
                        MainGain = devMess.MainGain?.Gain != null ? devMess.MainGain : new ProGain { Gain = new Gain() },
                        IpAddress = model.IP,
                        IsOnline = DevOperateRelevantMethod.Instance?.ClientConnectCollection.ContainsKey(relatedInfo.Ip ?? string.Empty) == true,
                        Inlist = GetChannelData(relatedInfo, devMess, Enum_Channel_Type.In),
                        Outlist = GetChannelData(relatedInfo, devMess, Enum_Channel_Type.Out)
                    };
                    WatchDeviceRow(vm);
                    ReadMainGain(vm, relatedInfo, devMess);

                    // A second menu row with the same guid overwrites its _devices entry, but this
                    // Add throws for the duplicate key.
                    _groupModels.Add(vm.Guid, vm);
                }

                // Grouping runs once, after all rows exist.
                ReorganizeGroups();
            }
        }

        public override void Dispose()
        {
            try
            {
                // Each displayed row is disposed. Any exception, including a null Groups before
                // the first open, is logged rather than rethrown.
                foreach (var model in Groups!)
                {
                    model.Dispose();
                }
            }
            catch (Exception exception)
            {
                AppHelper.LogHelper.Error(string.Format("GroupPinViewModel Dispose 异常,{0}", exception.Message));
            }
        }

        private void InitSource()
        {
            GroupNoSelectionChangedCommand = new DelegateCommand<object>(OnGroupNoSelectionChanged);
            //添加编组数字
            for (var i = 1; i <= 8; i++)
            {
                // For example, i = 3 gives the entry "03" with value 3.
                Cbb_Grouplist.Add(new ItemByte
                {
                    ProName = i.ToString("00"),
                    Value = (byte)i
                });
            }
            ResetGroupNoCommand = new DelegateCommand<object>(OnResetGroupNo);
            //增益
            _setValueCommand = new DelegateCommand<object>(ExecuteSetValue);
            _groupSetValueCommand = new DelegateCommand<object>(ExecuteGroupSetValue);
            // The set-value commands receive the channel's GroupChannel as their parameter.
            NavigationCommand = new DelegateCommand<object>(OnNavigation);
        }

        internal static ObservableCollection<GroupChannel> GetChannelData(DevRelatedInfo info, DevMess devMess,
            Enum_Channel_Type chanType)
        {
            // The device's gain blocks of the requested direction supply the channels; a device
            // without them gets a null display list.
            var frameChannel = devMess?.Get_Gain_For_Type(chanType);
            // A null devMess or a device without gain blocks for this direction gives no channel
            // list, and the row's list stays null.
            if (frameChannel == null)
            {
                return null;
            }
            // The channels' key is the device's guid with the direction, e.g. "<guid>Out".
            var guid = info!.guid + chanType;

            // Every channel built here shares this direction-specific key.
            return GetC_Datas(devMess, chanType, frameChannel, guid);
        }

        /// <summary>
        /// One channel per gain block of the direction, in the device's order, with the channel's
        /// own blocks (gain, delay, meter, PEQ bands, filters, EQ bypass) as the device keeps them.
        /// </summary>
        private static ObservableCollection<GroupChannel> GetC_Datas(DevMess devMess, Enum_Channel_Type chanType,
            Dictionary<string, ProGain> frameChannel, string guid)
        {
            // Channels are numbered from 1 in the gain dictionary's enumeration order; blocks "A"
            // and "B" become channels 1 and 2. Each other block is looked up by the channel's key,
            // and a missing dictionary or key leaves that field null.
            return new ObservableCollection<GroupChannel>(frameChannel.Select((item, index) => new GroupChannel(guid)
            {
                ChannelNo = index + 1,
                Channel = item.Key,
                Gain = item.Value,
                Delay = devMess.Get_Delay_For_Type(chanType)?.GetValueOrDefault(item.Key),
                VU = devMess.Get_Vu_For_Type(chanType)?.GetValueOrDefault(item.Key),
                Peqs = devMess.Get_PEQ_For_Type(chanType)?.GetValueOrDefault(item.Key),
                Hpf = devMess.Get_Hpf_For_Type(chanType)?.GetValueOrDefault(item.Key),
                Lpf = devMess.Get_Lpf_For_Type(chanType)?.GetValueOrDefault(item.Key),
                EqBypass = devMess.Get_EQ_Bypass_For_Type(chanType)?.GetValueOrDefault(item.Key),
            }));
        }

        /// <summary>
        /// Sort by grouping number, then GUID: the rows without a group number stay rows of their
        /// own, the rows of one group number become the members of one group row.
        /// </summary>
        private void ReorganizeGroups()
        {
            // Old group rows are released before the list is rebuilt from _groupModels.
            ReleaseGroupRows();
            Groups.Clear();
            // For example, A(0), B(2), C(0) and D(2) give A and C as rows of their own, sorted by
            // guid, then one group row holding B and D. Number 0 sorts first, so ungrouped devices
            // come before groups.
            var en = _groupModels.Values.OrderBy(p => p.GroupingNumber).ThenBy(p => p.Guid).GroupBy(g => g.GroupingNumber);
            foreach (var groupedByGrouping in en)
            {
                if (groupedByGrouping.Key > 0)
                {
                    Groups.Add(NewGroupRow(groupedByGrouping.ToList()));
                    continue;
                }
                foreach (var group in groupedByGrouping)
                {
                    // The lookup by guid returns the same row object the grouping yielded.
                    Groups.Add(_groupModels.FirstOrDefault(p => p.Value.Guid == group.Guid).Value);
                }
            }
            // The counts follow every regrouping.
            UpdateCountText();
        }

        private void UpdateCountText()
        {
            // Counts displayed rows, where a group counts once. Five devices with three in group 2
            // show 3 here and 5 below.
            DeviceCountText = string.Format("设备列表:{0}", Groups.Count);
            GroupCountText = string.Format("编组列表:{0}", _groupModels.Count);
        }

        /// <summary>
        /// A device row's group picker: the picked number becomes the row's group, kept in its
        /// device's DevMess.GroupInfo, and the rows are regrouped.
        /// </summary>
        private void OnGroupNoSelectionChanged(object parameter)
        {
            var model = parameter as GroupModel;
            //选择编组
            var selectGroupNumber = model?.SelectedItemGroup;
            // No selection, or the number the row already has, leaves everything unchanged and
            // skips a regroup.
            if (selectGroupNumber is null || selectGroupNumber.Value == model.GroupingNumber)
            {
                return;
            }
            // The row and its device's DevMess receive the same ProGroup object, so the choice
            // stays in the device data used when the dialog is opened again.
            model.GroupInfo = GetDeviceMess(model.Guid).GroupInfo = new ProGroup { GroupNo = selectGroupNumber.Value, NameText = selectGroupNumber.ProName };
            ReorganizeGroups();
        }

        private void OnResetGroupNo(object parameter)
        {
            // Only checked rows that already have a group are reset. ToList takes a snapshot
            // before the rows are changed.
            _groupModels.Values.Where(p => p.IsCheck && p.GroupingNumber > 0).ToList().ForEach(model =>
            {
                model.GroupInfo = GetDeviceMess(model.Guid).GroupInfo = null;
                // The picker is cleared too, so the row shows no number.
                model.SelectedItemGroup = null;
            });
            ReorganizeGroups();
        }

        /// <summary>
        /// A channel's gain (the GroupChannel a row's control hands in) goes to that channel of
        /// every checked online device.
        /// </summary>
        private void ExecuteSetValue(object sender)
        {
            if (sender is GroupChannel control)
            {
                if (control.Channel is string guid)
                {
                    // A snapshot of the checked rows paired with their guid keys; the key is used
                    // to look up the link info for sending.
                    var g = _groupModels.Where(p => p.Value.IsCheck)
                        .Select(p =>
                        {
                            return new
                            {
                                Key = p.Key,
                                Value = p.Value,
                            };
                        })
                        .ToList();
                    foreach (var group in g)
                    {
                        // Checked devices that are offline are skipped entirely, so neither their
                        // display value nor their device changes.
                        if (!group.Value.IsOnline)
                        {
                            continue;
                        }

                        // Channels are matched by their Channel key. Both lists are searched, so a
                        // key found in both directions sets both.
                        group.Value.Inlist?.Where(p => p.Channel == guid)
                            .ToList()
                            .ForEach(channelData =>
                            {
                                // The row's displayed value is changed first, and then the gain is
                                // sent. If the singleton is null, the display changes but nothing
                                // is sent.
                                channelData.Gain.Gain.Value = control.Gain.Gain.Value; //UI直接修改
                                DevOperateRelevantMethod.Instance?.SendGain(GetRelatedInfo(group.Key), channelData.Gain);
                            });

                        group.Value.Outlist?.Where(p => p.Channel == guid)
                            .ToList()
                            .ForEach(channelData =>
                            {
                                channelData.Gain.Gain.Value = control.Gain.Gain.Value; //UI直接修改
                                DevOperateRelevantMethod.Instance?.SendGain(GetRelatedInfo(group.Key), channelData.Gain);
                            });
                    }
                }
            }
        }

        /// <summary>
        /// As ExecuteSetValue, for the checked online devices that belong to a group.
        /// </summary>
        private void ExecuteGroupSetValue(object sender)
        {
            if (sender is GroupChannel control)
            {
                if (control.Channel is string guid)
                {
                    // The filter checks online, checked and grouped together, so ungrouped devices
                    // are left out here.
                    var g = _groupModels
                        .Where(p => p.Value.IsOnline && p.Value.IsCheck && p.Value.GroupingNumber > 0).ToList();
                    foreach (var group in g)
                    {
                        group.Value.Inlist?.Where(p => p.Channel == guid)
                            .ToList()
                            .ForEach(channelData =>
                            {
                                channelData.Gain.Gain.Value = control.Gain.Gain.Value;
                                DevOperateRelevantMethod.Instance?.SendGain(GetRelatedInfo(group.Key), channelData.Gain);
                            });

                        group.Value.Outlist?.Where(p => p.Channel == guid)
                            .ToList()
                            .ForEach(channelData =>
                            {
                                channelData.Gain.Gain.Value = control.Gain.Gain.Value;
                                DevOperateRelevantMethod.Instance?.SendGain(GetRelatedInfo(group.Key), channelData.Gain);
                            });
                    }
                }
            }
        }

        /// <summary>
        /// The device rows show their input channels while the screen is on inputs, else their
        /// output channels.
        /// </summary>
        private void OnNavigation(object parameter)
        {
            // The parameter is ignored. Every row, grouped or not, gets true while ChannelType is
            // In and false otherwise.
            _groupModels.Values
                .ToList()
                .ForEach(p => p.IsNavigation = ChannelType == Enum_Channel_Type.In);
        }
    }
}
