using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Commom.EventArguments;
using Mconsole.Commom.Interface;
using Mconsole.Commom.MVVM;
using Mconsole.Commom.Utils;
using Mconsole.Modules.Model.Device;
using Mconsole.Modules.Utility;
using Mconsole.Modules.Utils;
using Mconsole.Modules.Views.Win;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels.Wins.Group
{
    public partial class GroupPinViewModel : WinViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IDialogService _dialogService;
        private readonly IDevPresetOperated _devPresetOperated;
        private readonly IWebDevPreset _webPresetOperated;
        private readonly IContainerProvider _container;
        private CancellationTokenSource _cts;
        public event Action EnableLiveEvent;

        public GroupPinViewModel(IEventAggregator eventAggregator, IDialogService dialogService,
            IDevPresetOperated devPresetOperated, IWebDevPreset webDevPreset, IContainerProvider containerProvider)
        {
            this._eventAggregator = eventAggregator;
            this._dialogService = dialogService;
            this._devPresetOperated = devPresetOperated;
            this._webPresetOperated = webDevPreset;
            this._container = containerProvider;
            this.InitSource();
        }

        private ObservableCollection<GroupModel> _groups;

        public ObservableCollection<GroupModel> Groups
        {
            get { return _groups; }
            set { SetProperty(ref _groups, value); }
        }

        private ICollectionView _groupsView;

        public ICollectionView GroupsView
        {
            get { return _groupsView; }
            set { SetProperty(ref _groupsView, value); }
        }

        private Enum_Channel_Type _channelType = Enum_Channel_Type.IN;

        public Enum_Channel_Type ChannelType
        {
            get { return _channelType; }
            set
            {
                SetProperty(ref _channelType, value);
                OnChannelTypeChange();
            }
        }

        private Dictionary<string, GroupModel> _groupModels;

        private void OnChannelTypeChange()
        {
            ReorganizeGroups();
        }

        private ObservableCollection<ItemByte> _cbb_Grouplist = new ObservableCollection<ItemByte>();

        public ObservableCollection<ItemByte> Cbb_Grouplist
        {
            get { return _cbb_Grouplist; }
            set { SetProperty(ref _cbb_Grouplist, value); }
        }

        private ObservableCollection<ItemByte> _cbb_Indexlist = new ObservableCollection<ItemByte>();

        public ObservableCollection<ItemByte> Cbb_Indexlist
        {
            get { return _cbb_Indexlist; }
            set { SetProperty(ref _cbb_Indexlist, value); }
        }

        public DelegateCommand<object> GroupNoSelectionChangedCommand { get; private set; }
        public DelegateCommand<object> IndexSelectionChangedCommand { get; private set; }
        public DelegateCommand<object> ResetGroupNoCommand { get; private set; }
        public DelegateCommand<object> ResetIndexCommand { get; private set; }
        public DelegateCommand<object> ExpandedCommand { get; private set; }
        public DelegateCommand<object> EQMiniChartClickCommand { get; private set; }
        public DelegateCommand<object> CallCommand { get; private set; }
        public DelegateCommand<object> GroupCallCommand { get; private set; }
        public DelegateCommand<object> NavigationCommand { get; private set; }
        public DelegateCommand<object> BatchOperationCommand { get; private set; }
        public AsyncCommand<object> PresetLoadCommand { get; private set; }
        private DelegateCommand<object> _setValueCommand;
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

        private DevRelatedInfo GetRelatedInfo(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            //优先查找预设信息，没有才返回关联信息
            return AppStoreFrame.PresetInfoDic.Any(p => p.Key.StartsWith(key))
                ? AppStoreFrame.PresetInfoDic.FirstOrDefault(p => p.Key.StartsWith(key)).Value
                : AppStoreFrame.RelatedInfoDic.FirstOrDefault(p => p.Key.StartsWith(key)).Value;
        }

        private DevMess GetDeviceMess(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            // Prefix match: a bare device GUID matches any of its channel keys, and whichever the
            // dictionary enumerates first is returned.
            return AppStoreFrame.DeviceMessDic.FirstOrDefault(p => p.Key.StartsWith(key)).Value;
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // Live-update flag is cleared before the model dictionary is rebuilt, so RefreshGroup
            // below skips the online recount until the connection sets it again.
            store.Online.DBOnline = false;
            // The collections are reused across openings and emptied, so each opening starts from
            // the parameters alone and a duplicate GUID from a previous opening cannot make Add
            // throw.
            Groups ??= new ObservableCollection<GroupModel>();
            Groups.Clear();
            _groupModels ??= new Dictionary<string, GroupModel>();
            _groupModels.Clear();

            if (parameters.ContainsKey("group"))
            {

                var groups = parameters.GetValue<Dictionary<DevRelatedInfo, GroupModelC>>("group");
                foreach (var model in groups)
                {
                    var devMess = GetDeviceMess(model.Value.GUID);
                    var relatedInfo = GetRelatedInfo(model.Value.GUID);

                    //不存在或者不是第一个频道(避免获取2路甚至更多路的设备)
                    if (devMess == null || relatedInfo == null || !relatedInfo.GUID.EndsWith("M0"))
                        continue;

                    var vm = new GroupModel()
                    {
                        Guid = model.Value.GUID,
                        Name = devMess.name,
                        Mark = devMess.MARK,
                        FrameCheck = devMess.check,
                        InDisplays = GetChannelData(relatedInfo, devMess, Enum_Channel_Type.IN),
                        OutDisplays = GetChannelData(relatedInfo, devMess, Enum_Channel_Type.OUT)
                    };
                    //对应分组初始化
                    if (devMess.group != null && devMess.group.Count > 0)
                    {
                        foreach (var group in devMess.group)
                        {
                            // Every group entry of the device adds a channel key "<guid>M<index>";
                            // SetPeq later sends EQ to each of these keys.
                            vm.Guids.Add($"{vm.Guid}M{group.index}");
                        }
                    }

                    // Add throws on a duplicate key, so two parameter entries that resolve to the
                    // same GUID would abort the whole opening.
                    _groupModels.Add(vm.Guid, vm);
                }

                // The "COM" row is always added last and has no device behind it;
                // CalculateOnlineCount treats the Guid "COM" as a special case.
                var comGroup = new GroupModel()
                {
                    Guid = "COM",
                    Name = "COM" + "\r\n" + "组",
                };
                _groupModels.Add(comGroup.Guid, comGroup);
                RefreshGroup();
                // The view is grouped by Number here, while OnExpand rebuilds it grouped by
                // GroupingNumber.
                GroupsView = CollectionViewSource.GetDefaultView(Groups);
                GroupsView.GroupDescriptions?.Clear();
                GroupsView.GroupDescriptions.Add(new PropertyGroupDescription("Number"));
            }
        }

        private void Status_OnlineChangedEvent()
        {
            GlobalManager.CommunicationSer!.GetDevRuntimes();
        }

        public override void Dispose()
        {
            try
            {
                this.EnableLiveEvent = null;
                this._webPresetOperated.LoginStatusChanged -= Status_OnlineChangedEvent;
                // Groups must already exist; Dispose before OnDialogOpened throws here and the
                // exception is only logged.
                foreach (var model in Groups!)
                {
                    model.Dispose();
                }
            }
            catch (Exception exception)
            {
                DebugLog.GetInstance().ErrorFormat("GroupPinViewModel Dispose 异常,{0}", exception.Message);
            }
        }

        private void InitSource()
        {
            GroupNoSelectionChangedCommand = new DelegateCommand<object>(OnGroupNoSelectionChanged);
            IndexSelectionChangedCommand = new DelegateCommand<object>(OnIndexSelectionChanged);
            //频道索引重置
            ResetIndexCommand = new DelegateCommand<object>(OnResetIndex);
            ResetGroupNoCommand = new DelegateCommand<object>(OnResetGroupNo);
            //增益
            _setValueCommand = new DelegateCommand<object>(ExecuteSetValue);
            _groupSetValueCommand = new DelegateCommand<object>(ExecuteGroupSetValue);
            ExpandedCommand = new DelegateCommand<object>(OnExpand);
            EQMiniChartClickCommand = new DelegateCommand<object>(OnEQMiniChartClick);
            //MARK注入
            CallCommand = new DelegateCommand<object>(OnCall);
            GroupCallCommand = new DelegateCommand<object>(OnGroupCall);
            BatchOperationCommand = new DelegateCommand<object>(OnBatchOperation);
            PresetLoadCommand = new AsyncCommand<object>(OnPresetLoad);
            NavigationCommand = new DelegateCommand<object>(OnNavigation);
            // The handler is attached once per view model and detached in Dispose by setting the
            // event to null.
            EnableLiveEvent += Status_OnlineChangedEvent;

            // Cached control types; nothing else shown here reads them.
            _types = UIElementsUtils.GetControlTypes(typeof(Commom.Controls.AddSubtractBehavior),
                typeof(Commom.Controls.ValueControl),
                typeof(Commom.Controls.NumericalKeypadBehavior));
        }

        private void ResetPresetList(GroupModel model, string guid)
        {
            ExecuteAction.Invoke(() =>
            {
                //选择预设回调事件处理
                DevOperate.EventArgs.NotifyMessageReceivedEventArgs? @event = default;
                //预设选择
                DevRelatedInfo? primary = AppStoreFrame.RelatedInfoDic.FirstOrDefault(p => p.Key.EndsWith(string.IsNullOrEmpty(guid) ? $"{model.Guid}M0" : guid)).Value;
                using PreChannelWindow win = new()
                {
                    presetsAll = model.InPresets.Select(p => p.Preset).ToList(),
                    Owner = Mconsole.Commom.Utils.UIElementsUtils.GetActiveWindow(),
                    lb_DevNo = { Content = primary == null ? string.Empty : primary.NO.ToString() },
                    lb_Lable = { Content = primary == null ? string.Empty : primary.DEVR.Lable },
                    lb_ModelId = { Content = primary == null ? string.Empty : primary.DEVR.ModelID },
                    lb_Name = { Content = primary == null ? string.Empty : primary.name },
                };
                //发送指令
                win.Load += (sender, args) =>
                {
                    EventHandler eventHandler = (sender, args) =>
                    {
                        // A new token source is made on each callback, replacing the previous one
                        // without cancelling it, so an earlier reorganize task can keep running
                        // alongside.
                        _cts = new CancellationTokenSource();
                        //上下文切换太频繁可能会造成的卡顿,放在新线程里面去处理
                        Task.Factory.StartNew(() => ReorganizeGroupsAsync(_cts.Token), _cts.Token);
                        GlobalManager.CloseLoadingDialog?.Invoke();
                        RefreshGroup();
                    };
                    win.eventEX += eventHandler;
                    win.Unloaded += (sender, args) => win.eventEX -= eventHandler;
                    // This subscription is never removed, so each time a preset window loads
                    // another handler stays on the shared operator.
                    _devPresetOperated.NotifyMessageReceived += (s, e) =>
                    {
                        // Only the last message received before the window closes is kept and read
                        // after ShowDialog returns.
                        @event = e;
                        win.WriteCallback?.Invoke(win, e);
                    };
                };
                win.ShowDialog();
                win.ViewData = null;
                if (win.DialogResult == true)
                {
                    switch (win.Select_Command)
                    {
                        case Enum_Cmd.现存预设查询:
                            // Without a read-back payload there is nothing to rebuild, and the tip
                            // below is not shown either.
                            if (@event is not { ReadByte: not null })
                            {
                                return;
                            }
                            model.InPresets.Clear();
                            var original = @event.ReadByte.Cast<ProPresetInfo>().ToList();
                            // The comparer never returns 0, so equal NO values keep an arbitrary
                            // order; NO.Value throws if NO is null.
                            original.Sort((a, b) => a.NO.Value > b.NO.Value ? 1 : -1);
                            for (int i = 0; i < original.Count; i++)
                            {
                                model.InPresets.Add(new()
                                {
                                    Preset = original[i],
                                    Index = i + 1
                                });
                                // Index is i + 1 and each add raises Count by one, so after a
                                // normal add the two are equal and the loop goes on; the break
                                // only fires if the collection changes size some other way during
                                // the loop.
                                if (i + 1 != model.InPresets.Count)
                                {
                                    //占位总数比实际总数大1的时候截断
                                    break;
                                }
                            }

                            break;
                        case Enum_Cmd.现存预置查询:
                            if (@event is not { ReadByte: not null })
                            {
                                return;
                            }
                            model.GroupPresets.Clear();
                            var originalGroup = @event.ReadByte.Cast<ProPresetGroup>().ToList();
                            originalGroup.Sort((a, b) => a.NO.Value > b.NO.Value ? 1 : -1);
                            for (int i = 0; i < originalGroup.Count; i++)
                            {
                                model.GroupPresets.Add(new()
                                {
                                    Preset = originalGroup[i],
                                    Index = i + 1
                                });
                                if (i + 1 != model.GroupPresets.Count)
                                {
                                    //占位总数比实际总数大1的时候截断
                                    break;
                                }
                            }
                            break;
                    }
                    WindowsTipHelper.TopTip($"{win.ucDev.Title},执行成功...", 1000);
                }
            });
        }

        private ObservableCollection<GroupChannel>? GetChannelData(DevRelatedInfo? info, DevMess? devMess,
            Enum_Channel_Type chanType)
        {
            // The first frame whose CHANNEL matches the requested direction supplies the data; a
            // device without such a frame gets a null display list.
            var frameChannel = devMess?.frame.FirstOrDefault(p => p.CHANNEL == chanType);
            if (frameChannel == null)
            {
                return null;
            }
            // The suffix is "OT" for outputs and also for inputs when the device has Ort_OUT = Y;
            // otherwise "In". For example an IN channel on such a device becomes "<GUID>OT".
            var guid = info!.GUID + ((info.DEVR?.Ort_OUT == Enum_YN.Y || chanType == Enum_Channel_Type.OUT) ? "OT" : "In");

            return GetC_Datas(frameChannel, guid);
        }

        /// <summary>
        /// 变换组选择的时候 切换对应组预置量 更新UI
        /// </summary>
        /// <param name="parameter"></param>
        private void OnGroupNoSelectionChanged(object parameter)
        {
            var model = AppUIHelper.FindSelectedGroup();
            var buttonCount = 0;
            if (model is null)
            {
                return;
            }

            //按按键数量统计
            if (model.Number > 16)
            {
                buttonCount = 32;
            }
            else if (model.Number > 8)
            {
                buttonCount = 16;
            }
            else
            {
                buttonCount = 8;
            }

            Cbb_Grouplist.Clear();
            //添加编组数字
            for (var i = 1; i <= buttonCount; i++)
            {
                Cbb_Grouplist.Add(new ItemByte
                {
                    Label = i.ToString("00"),
                    Value = (byte)i
                });
            }

            //选择编组
            var selectGroupNumber = model.SelectedItemGroup;

            if (selectGroupNumber is null)
            {
                return;
            }

            //按位置索引号统计数据
            var targetGroup = Groups.Where(p => p.Number == model.Number)
                .Where(p => p.Index == selectGroupNumber.Value)
                .FirstOrDefault();
            if (targetGroup is null)
            {
                return;
            }
            Cbb_Indexlist.Clear();
            foreach (var item in targetGroup.GroupPresets)
            {
                Cbb_Indexlist.Add(new ItemByte
                {
                    Label = item.Preset.NAME,
                    Value = item.Preset.NO!.Value
                });
            }

            // The preset list has to be filled first, so that the preset index is set against the
            // new items.
            model.SetPresetIndex();

            return;
        }

        /// <summary>
        /// 预置选择改变(AB,喉麦预设变化 需要变更增益值和MINI-EQ图谱显示 + 预置 + 本次项目不需要RT)
        /// </summary>
        /// <param name="parameter"></param>
        private void OnIndexSelectionChanged(object parameter)
        {
            var groupModel = AppUIHelper.FindSelectedGroup();
            if (groupModel == null || groupModel.SelectionChangedItem == null)
            {
                return;
            }
            // Recounting takes a snapshot of Groups, so rows missing from the visible list are not
            // counted.
            CalculateOnlineCount(groupModel, Groups.ToList<GroupModel>());
        }

        //更新组计算在线统计
        private void CalculateOnlineCount(GroupModel primaryModel, List<GroupModel> groupModels)
        {
            // The COM row uses one count for the A, B and RE fields, and every model with the
            // selected number gets the same value.
            if (primaryModel.IsPrimary && primaryModel.Guid == "COM")
            {
                //计算AB,喉麦在线数,同组AB设备显示在线数量
                var olineA = groupModels.Count(p =>
                {
                    // Rule shared by every count: same selected number, online, not a primary, and
                    // a last input preset whose Index equals its NO; for OUT the last output
                    // preset must match too when there is one. For example the last preset {Index
                    // 3, NO 3} counts, {Index 3, NO 4} does not.
                    if (p.Number != primaryModel.SelectionChangedItem!.Value)
                    {
                        return false;
                    }
                    if (!p.IsOnline)
                    {
                        return false;
                    }

                    if (p.IsPrimary)
                    {
                        return false;
                    }


                    // Some models can hold a null InPresets here; the branch after the next one
                    // does not check for null before Count.
                    if (p.InPresets == null || p.InPresets.Count <= 0)
                    {
                        return false;
                    }
                    if (p.InPresets.Last().Preset.NO is null)
                    {
                        return false;
                    }

                    if (_channelType == Enum_Channel_Type.IN)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }
                    if (p.OutPresets.Count <= 0)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }

                    return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO && p.OutPresets.Last().Index == p.OutPresets.Last().Preset.NO;
                });
                primaryModel.A_OnlineCount = olineA;
                primaryModel.B_OnlineCount = olineA;
                primaryModel.RE_OnlineCount = olineA;
                _groupModels.Where(p => p.Value.Number == primaryModel.SelectionChangedItem!.Value)
                    .ToList()
                    .ForEach(p =>
                    {
                        p.Value.A_OnlineCount = olineA;
                        p.Value.B_OnlineCount = olineA;
                        p.Value.RE_OnlineCount = olineA;
                    });
            }
            else if (primaryModel.IsPrimary && !primaryModel.IsSecondary)
            {
                //计算编组在线数
                var onlineCount = groupModels.Count(p =>
                {
                    if (p.Number != primaryModel.SelectionChangedItem!.Value)
                    {
                        return false;
                    }

                    if (!p.IsOnline)
                    {
                        return false;
                    }

                    if (p.IsPrimary)
                    {
                        return false;
                    }

                    if (p.InPresets.Count <= 0)
                    {
                        return false;
                    }
                    if (p.InPresets.Last().Preset.NO is null)
                    {
                        return false;
                    }
                    if (_channelType == Enum_Channel_Type.IN)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }
                    if (p.OutPresets.Count <= 0)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }

                    return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO && p.OutPresets.Last().Index == p.OutPresets.Last().Preset.NO;
                });
                //更新所有相关模型的在线计数
                primaryModel.OnlineCount = onlineCount;
                _groupModels.Where(p => p.Value.Number == primaryModel.SelectionChangedItem!.Value)
                    .ToList()
                    .ForEach(p => p.Value.OnlineCount = onlineCount);
                if (_groups.Any(p => p.IsGrouping))
                {
                    var grouph = _groups.Where(p => p.IsGrouping).Where(p => p.SelectionChangedItem == primaryModel.SelectionChangedItem!.Value);
                    if (grouph.Any())
                    {
                        // The indexer needs primaryModel.Guid to be a key of _groupModels,
                        // otherwise KeyNotFoundException is thrown.
                        _groupModels[primaryModel.Guid!].OnlineCount = onlineCount;
                    }

                }
            }
            else if (primaryModel.IsPrimary && primaryModel.IsSecondary)
            {
                //计算AB,喉麦在线数,同组AB设备显示在线数量
                var olineA = groupModels.Count(p =>
                {
                    if (p.Number != primaryModel.SelectionChangedItem!.Value)
                    {
                        return false;
                    }
                    if (!p.IsOnline)
                    {
                        return false;
                    }

                    if (p.IsPrimary)
                    {
                        return false;
                    }
                    if (p.IsSecondary)
                    {
                        return false;
                    }


                    if (p.InPresets == null || p.InPresets.Count <= 0)
                    {
                        return false;
                    }
                    if (p.InPresets.Last().Preset.NO is null)
                    {
                        return false;
                    }

                    if (_channelType == Enum_Channel_Type.IN)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }
                    if (p.OutPresets.Count <= 0)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }

                    return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO && p.OutPresets.Last().Index == p.OutPresets.Last().Preset.NO;
                });
                var olineB = groupModels.Count(p =>
                {
                    if (p.Number != primaryModel.SelectionChangedItem!.Value)
                    {
                        return false;
                    }
                    if (!p.IsOnline)
                    {
                        return false;
                    }

                    if (p.IsPrimary)
                    {
                        return false;
                    }
                    if (p.IsSecondary)
                    {
                        return false;
                    }


                    if (p.InPresets == null || p.InPresets.Count <= 0)
                    {
                        return false;
                    }
                    if (p.InPresets.Last().Preset.NO is null)
                    {
                        return false;
                    }

                    if (_channelType == Enum_Channel_Type.IN)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }
                    if (p.OutPresets.Count <= 0)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }

                    return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO && p.OutPresets.Last().Index == p.OutPresets.Last().Preset.NO;
                });
                primaryModel.A_OnlineCount = olineA;
                primaryModel.B_OnlineCount = olineB;
                _groupModels.Where(p => p.Value.Number == primaryModel.SelectionChangedItem!.Value)
                    .ToList()
                    .ForEach(p =>
                    {
                        p.Value.A_OnlineCount = olineA;
                        p.Value.B_OnlineCount = olineB;
                    });

                //计算同组无线发射器在线数
                var olineRE = groupModels.Count(p =>
                {
                    if (p.Number != primaryModel.SelectionChangedItem!.Value)
                    {
                        return false;
                    }
                    if (!p.IsOnline)
                    {
                        return false;
                    }

                    if (p.IsPrimary)
                    {
                        return false;
                    }
                    if (p.IsSecondary)
                    {
                        return false;
                    }

                    if (p.InPresets == null || p.InPresets.Count <= 0)
                    {
                        return false;
                    }
                    if (p.InPresets.Last().Preset.NO is null)
                    {
                        return false;
                    }

                    if (_channelType == Enum_Channel_Type.IN)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }
                    if (p.OutPresets.Count <= 0)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }

                    return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO && p.OutPresets.Last().Index == p.OutPresets.Last().Preset.NO;
                });
                primaryModel.RE_OnlineCount = olineRE;
                _groupModels.Where(p => p.Value.Number == primaryModel.SelectionChangedItem!.Value)
                    .ToList()
                    .ForEach(p =>
                    {
                        p.Value.RE_OnlineCount = olineRE;
                    });
            }
            else if (primaryModel.IsSecondary)
            {
                //计算AB,喉麦独立设备在线数
                var olineA = groupModels.Count(p =>
                {
                    if (p.Number != primaryModel.SelectionChangedItem!.Value)
                    {
                        return false;
                    }
                    if (!p.IsOnline)
                    {
                        return false;
                    }

                    if (p.IsPrimary)
                    {
                        return false;
                    }
                    if (p.IsSecondary == false)
                    {
                        return false;
                    }


                    if (p.InPresets == null || p.InPresets.Count <= 0)
                    {
                        return false;
                    }
                    if (p.InPresets.Last().Preset.NO is null)
                    {
                        return false;
                    }

                    if (_channelType == Enum_Channel_Type.IN)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }
                    if (p.OutPresets.Count <= 0)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }

                    return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO && p.OutPresets.Last().Index == p.OutPresets.Last().Preset.NO;
                });
                var olineB = groupModels.Count(p =>
                {
                    if (p.Number != primaryModel.SelectionChangedItem!.Value)
                    {
                        return false;
                    }
                    if (!p.IsOnline)
                    {
                        return false;
                    }
                    if (p.IsPrimary)
                    {
                        return false;
                    }
                    if (p.IsSecondary == false)
                    {
                        return false;
                    }


                    if (p.InPresets == null || p.InPresets.Count <= 0)
                    {
                        return false;
                    }
                    if (p.InPresets.Last().Preset.NO is null)
                    {
                        return false;
                    }

                    if (_channelType == Enum_Channel_Type.IN)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }
                    if (p.OutPresets.Count <= 0)
                    {
                        return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO;
                    }

                    return p.InPresets.Last().Index == p.InPresets.Last().Preset.NO && p.OutPresets.Last().Index == p.OutPresets.Last().Preset.NO;
                });
                primaryModel.A_OnlineCount = olineA;
                primaryModel.B_OnlineCount = olineB;
                _groupModels.Where(p => p.Value.Number == primaryModel.SelectionChangedItem!.Value)
                    .ToList()
                    .ForEach(p =>
                    {
                        p.Value.A_OnlineCount = olineA;
                        p.Value.B_OnlineCount = olineB;
                    });
            }
        }

        /// <summary>
        /// Sort by grouping number, then GUID, and within each grouping by Number; Groups is
        /// cleared first, so it must be called on the UI thread.
        /// </summary>
        private void ReorganizeGroups()
        {
            Groups.Clear();
            var en = _groupModels.Values.OrderBy(p => p.GroupingNumber).ThenBy(p => p.Guid).GroupBy(g => g.GroupingNumber);
            foreach (var groupedByGrouping in en)
            {
                foreach (var group in groupedByGrouping.OrderBy(p => p.Number))
                {
                    // The lookup by Guid returns the same instance that is being enumerated.
                    Groups.Add(_groupModels.FirstOrDefault(p => p.Value.Guid == group.Guid).Value);
                }
            }
        }

        private async Task ReorganizeGroupsAsync(CancellationToken cancellationToken)
        {
            // Invoke blocks until the loading dialog is open, so it shows before the list is
            // emptied.
            Application.Current.Dispatcher.Invoke(() =>
            {
                GlobalManager.OpenLoadingDialog!("请稍后...", "请勿操作");
            });

            // DateTime.Now is never default, so the "Time" label is always used.
            DebugLog.GetInstance().Result(DateTime.Now == default ? "ViewModel" : "Time", DateTime.Now.AddMilliseconds(500));
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            if (Application.Current.Dispatcher.HasShutdownStarted)
            {
                return;
            }

            await Application.Current.Dispatcher.InvokeAsync(() => Groups.Clear());
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            if (Application.Current.Dispatcher.HasShutdownStarted)
            {
                return;
            }
            var en = _groupModels.Values.OrderBy(p => p.GroupingNumber).ThenBy(p => p.Guid).GroupBy(g => g.GroupingNumber);
            foreach (var groupedByGrouping in en)
            {
                foreach (var group in groupedByGrouping.OrderBy(p => p.Number))
                {
                    // Cancellation and dispatcher shutdown are checked before each add, so a
                    // stopped run can leave Groups partly filled.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    if (Application.Current.Dispatcher.HasShutdownStarted)
                    {
                        return;
                    }
                    // Rows are added one at a time, each on its own dispatcher turn, so the UI
                    // stays responsive while the list fills.
                    await Application.Current.Dispatcher.InvokeAsync(() => { Groups.Add(_groupModels.FirstOrDefault(p => p.Value.Guid == group.Guid).Value); });
                }
            }
            DebugLog.GetInstance().Result(DateTime.Now == default ? "ViewModel" : "Time", DateTime.Now.AddMilliseconds(500));

            CancellationTokenSource source = new(TimeSpan.FromSeconds(3));
            // The 3-second token outlasts the 2-second delay, so the wait normally runs to the end
            // before the dialog is closed.
            await Task.Delay(2000, source.Token);
            Application.Current.Dispatcher.Invoke(() =>
            {
                GlobalManager.CloseLoadingDialog?.Invoke();
            });
        }

        private void RefreshGroup()
        {
            //通讯连接成功，刷新计算所有在线数据
            if (store.Online.DBOnline)
            {
                //设备数量
                foreach (var group in _groupModels)
                {
                    CalculateOnlineCount(group.Value, _groupModels.Select(p => p.Value).ToList());
                }

                // The view is replaced by one over a projection, which drops the grouping set in
                // OnDialogOpened.
                GroupsView = CollectionViewSource.GetDefaultView(_groupModels.Select(p => p.Value));
            }
            var grouping = Groups.Where(p => p.SelectionChangedItem != 0 && p.IsGrouping);
            if (grouping.Any())
            {
                foreach (var group in grouping)
                {
                    switch (group.SelectionChangedItem)
                    {
                        // A grouped row is recounted only for these pairs: list size 8 with Number
                        // up to 16, 16 with Number above 16, and 32 with Number above 24.
                        case 8 when group.Number < 17:
                        case 16 when group.Number > 16:
                        case 32 when group.Number > 24:
                            CalculateOnlineCount(group, _groupModels.Select(p => p.Value).ToList());
                            break;
                    }
                }
            }
            try
            {
                foreach (var group in _groupModels)
                {
                    if (IsEquals.Invoke(group.Value.Guid, null))
                    {
                        continue;
                    }
                    // Here true means no report exists for the device, so the row is skipped and
                    // left as it is.
                    var opened = store.Reports.Instance.DevJsonInfoList.FirstOrDefault(m => m.DevGuid.StartsWith(group.Value.Guid!)) == null;
                    if (opened)
                        continue;  //未开访问  ==> 灰置空
                    var devRelat = AppStoreFrame.RelatedInfoDic.FirstOrDefault(m => m.Key.StartsWith(group.Value.Guid!)).Value;
                    var devMess = devRelat == null ? null : AppStoreFrame.DeviceMessDic.FirstOrDefault(m => m.Key.StartsWith(devRelat.GUID)).Value;
                    if (devMess == null)
                        continue; //数据不一致     ==> 灰置?
                    var lstframes = store.Reports.Instance.DevJsonInfoList.FirstOrDefault(m => m.DevGuid.StartsWith(group.Value.Guid!));
                    if (lstframes?.Frames == null)
                        continue;
                    foreach (var item in lstframes.Frames.Where(p => p.Key is "FRAME_DEVN_SEUINFO" or "FRAME_DEVN_FACTORY").Select(p => p.Value))
                    {
                        switch (item.Key.FRAME_CODE)
                        {
                            case "000185":
                                // The mark is the frame's data descriptions joined in key order.
                                string mark = item.Data.Dat.OrderBy(p => p.Key).Select(p => p.Value.Data_DESCS).ToArray().Join();
                                if (_groupModels[group.Key].Mark != mark)
                                {
                                    _groupModels[group.Key].Mark = mark;
                                }
                                break;
                            case "000006":
                                // The device name is taken from the first data entry of the frame.
                                string showType = item.Data.Dat.FirstOrDefault().Value.Data_DESCS;
                                if (showType != group.Value.Name)
                                {
                                    _groupModels[group.Key].Name = showType;
                                }
                                break;
                        }
                    }
                }

                // 在UI线程上安全地更新并排序Groups集合
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Rebuilds only when the No order differs, so a list already in order is not
                    // cleared and raises no reset.
                    var sortedGroups = Groups.OrderBy(p => p.No).ToList();

                    // 只在必要时更新Groups集合，避免不必要的UI刷新
                    if (!Groups.SequenceEqual(sortedGroups))
                    {
                        Groups.Clear();
                        grouping = sortedGroups.Where(p => p.SelectionChangedItem != 0 && p.IsGrouping);
                        if (grouping.Any())
                        {
                            foreach (var group in grouping)
                            {
                                switch (group.SelectionChangedItem)
                                {
                                    case 8 when group.Number < 17:
                                    case 16 when group.Number > 16:
                                    case 32 when group.Number > 24:
                                        CalculateOnlineCount(group, _groupModels.Select(p => p.Value).ToList());
                                        break;
                                }
                            }
                        }
                        foreach (var group in sortedGroups)
                        {
                            Groups.Add(group);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                DebugLog.GetInstance().ErrorFormat("GroupPinViewModel Refresh 异常:{0}", e.Message);
            }
        }

        private Type[] _types;
        private void UpdateCountText()
        {
            DeviceCountText = string.Format("设备列表:{0}", Groups.Count);
            GroupCountText = string.Format("编组列表:{0}", _groupModels.Count);
        }

        private void OnResetGroupNo(object parameter)
        {
            // Only checked rows that already have a grouping number are reset; the reorder then
            // moves them.
            GroupsView.Cast<GroupModel>().Where(p => p.IsCheck && p.GroupingNumber > 0).ToList().ForEach(model =>
            {
                model.SelectionChangedItem = 0;
            });
            ReorganizeGroups();
            Cbb_Indexlist.Clear();
        }

        private void OnResetIndex(object parameter)
        {
            this.store.SetOverlay(true);
            Task.Factory.StartNew((obj) =>
            {
                CheckBehavior.PresetStart();
                // Channel 1 is input and 2 is output; the same coding is used by the gain and
                // delay calls.
                int channel = this.ChannelType == Enum_Channel_Type.IN ? 1 : 2;
                var g = _groupModels.Where(p => p.Value.IsCheck).ToList();
                foreach (var group in g)
                {
                    if (group.Value.IsOnline)
                    {
                        // The zero selection clears the index, so no value needs to be sent.
                        this._devPresetOperated.PresetSetting(group.Key, channel, 0, 0); //选择为0，值不需要设置
                    }
                }
                CheckBehavior.PresetDone();
            }, null)
            .ContinueWith(p => Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                var result = MessageBox2.Info("预置操作", "预置指令执行完成");
                this.store.SetOverlay(false);
            })));
        }

        /// <summary>
        /// 展开
        /// </summary>
        /// <param name="parameter"></param>
        private async void OnExpand(object parameter)
        {
            PanoramicExpensionWindow win = new();
            if (parameter is GroupModelC model)
            {
                //存在AB/无线发射器/喉麦(组成员初始化加载 AB/RE/L)
                var groups = AppUIHelper.FindAllGroupByGuid(model.Guid + "M0")
                       .OrderBy(p => p.IsSecondary)
                       .ThenBy(p => p.No);

                foreach (var group in groups)
                {
                    win.allInpreset.AddRange(group.InPresets.Select(m => m.Preset));
                    win.allOutpreset.AddRange(group.OutPresets.Select(m => m.Preset));
                }
                win.Owner = Application.Current.MainWindow;
                win.SetGroupIndex(model.Guid);
                win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                // Polls every 64 ms until the history grid has at least two rows; if it never
                // fills, this loop never ends and the window is not shown.
                while (true)
                {
                    await Task.Delay(64);
                    var presetIndex = win.lb_状态历史.Items.Cast<System.Windows.Controls.DataGridRow>().ToList();
                    if (presetIndex.Count() > 1)
                    {
                        if (win.IsPrimrayA())
                        {
                            win.Lab_EQButton_激活.Background = Brushes.Orange;
                        }

                        if (win.IsPrimrayB())
                        {
                            win.Lab_EQButton_内部.Background = Brushes.Orange;
                        }

                        if (win.IsPrimrayRE())
                        {
                            win.Lab_EQButton_无线.Background = Brushes.Orange;
                        }

                        if (win.IsPrimrayL())
                        {
                            win.lb_EQButton_L.Background = Brushes.Orange;
                        }
                        break;
                    }
                }
                using (win)
                {
                    win.ShowDialog();
                    // The view is cleared, then rebuilt below with GroupingNumber grouping.
                    GroupsView = null;
                }

                GroupsView = CollectionViewSource.GetDefaultView(Groups);
                GroupsView.GroupDescriptions?.Clear();
                GroupsView.GroupDescriptions.Add(new PropertyGroupDescription("GroupingNumber"));
            }
        }

        private void ExecuteSetValue(object sender)
        {
            if (sender is AddSubtractControl control)
            {
                if (control.Tag is Guid guid)
                {
                    // The snapshot is taken first, so changes to the dictionary during the sends
                    // do not affect the loop.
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
                        if (!group.Value.IsOnline)
                        {
                            continue;
                        }

                        group.Value.InDisplays?.Where(p => p.GUID == guid)
                            .ToList()
                            .ForEach(channelData =>
                            {
                                _devPresetOperated.GainAdjustment(group.Key, 1, channelData.Index, -1,
                                    control.Value);
                                channelData.Gain = control.Value; //UI直接修改
                            });

                        // A COM row only gets the input gain; its output channels are skipped.
                        if (group.Value.IsCOM)
                        {
                            //MARK优先关系 最高优先  组编号在前 > 00 ~ 15
                            continue;
                        }

                        group.Value.OutDisplays?.Where(p => p.GUID == guid)
                            .ToList()
                            .ForEach(channelData =>
                            {
                                _devPresetOperated.GainAdjustment(group.Key, 2, channelData.Index, -1,
                                    control.Value);
                                channelData.Gain = control.Value; //UI直接修改
                            });
                    }
                }
            }
        }

        private void ExecuteGroupSetValue(object sender)
        {
            if (sender is AddSubtractControl control)
            {
                if (control.Tag is Guid guid)
                {
                    var g = _groupModels
                        .Where(p => p.Value.IsOnline && p.Value.IsCheck && p.Value.GroupingNumber > 0).ToList();
                    foreach (var group in g)
                    {
                        group.Value.InDisplays?.Where(p => p.GUID == guid)
                            .ToList()
                            .ForEach(channelData =>
                            {
                                _devPresetOperated.GainAdjustment(group.Key, 1, channelData.Index, -1,
                                    control.Value);
                                channelData.Gain = control.Value;
                            });

                        if (group.Value.IsCOM)
                        {
                            //MARK优先关系 最高优先  组编号在前 > 00 ~ 15
                            continue;
                        }

                        group.Value.OutDisplays?.Where(p => p.GUID == guid)
                            .ToList()
                            .ForEach(channelData =>
                            {
                                _devPresetOperated.GainAdjustment(group.Key, 2, channelData.Index, -1,
                                    control.Value);
                                channelData.Gain = control.Value;
                            });
                    }
                }
            }
        }

        private void SetGain(object sender, bool isGroup, Enum_Channel_Type channelType)
        {
            if (sender is AddSubtractControl control)
            {
                if (control.Tag is Guid guid)
                {
                    if (isGroup)
                    {
                        var groupModel = AppUIHelper.FindSelectedGroup();
                        if (groupModel == null)
                        {
                            return;
                        }

                        if (channelType == Enum_Channel_Type.IN)
                        {
                            // First throws if the selected group has no channel with this GUID.
                            var channelData = groupModel.InDisplays.First(p => p.GUID == guid);
                            // The group branch sends to every online device, not only the checked
                            // ones.
                            _groupModels.Where(p => p.Value.IsOnline).ToList()
                                .ForEach(p => _devPresetOperated.GainAdjustment(p.Key, 1, channelData.Index, -1, control.Value));
                            channelData.Gain = control.Value;
                        }

                        if (channelType == Enum_Channel_Type.OUT)
                        {
                            var channelData = groupModel.OutDisplays.First(p => p.GUID == guid);
                            _groupModels.Where(p => p.Value.IsOnline).ToList()
                                .ForEach(p => _devPresetOperated.GainAdjustment(p.Key, 2, channelData.Index, -1, control.Value));
                            channelData.Gain = control.Value;
                        }

                        return;
                    }

                    if (channelType == Enum_Channel_Type.IN)
                    {
                        // InDisplays may be null for rows without an input frame; this filter does
                        // not check it.
                        _groups.Where(p => p.InDisplays.Any(p => p.GUID == guid))
                            .ToList()
                            .ForEach(g =>
                            {
                                if (!g.IsOnline)
                                {
                                    return;
                                }

                                var channelData =
                                    g.InDisplays.FirstOrDefault(p => p.GUID == guid);
                                _devPresetOperated.GainAdjustment(g.Guid!, 1, channelData!.Index, -1, control.Value);
                                channelData!.Gain = control.Value; //UI直接修改
                            });
                    }

                    if (channelType == Enum_Channel_Type.OUT)
                    {
                        _groups.Where(p => p.OutDisplays != null && p.OutDisplays.Any(p => p.GUID == guid))
                            .ToList()
                            .ForEach(g =>
                            {
                                if (!g.IsOnline)
                                {
                                    return;
                                }

                                var channelData =
                                    g.OutDisplays.FirstOrDefault(p => p.GUID == guid);
                                _devPresetOperated.GainAdjustment(g.Guid!, 2, channelData!.Index, -1, control.Value);
                                channelData!.Gain = control.Value; //UI直接修改
                            });
                    }
                }
            }
        }

        private void SetDelay(object sender, bool isGroup, Enum_Channel_Type channelType)
        {
            if (sender is AddSubtractControl control)
            {
                if (control.Tag is Guid guid)
                {
                    if (isGroup)
                    {
                        var groupModel = AppUIHelper.FindSelectedGroup();
                        if (groupModel == null)
                        {
                            return;
                        }

                        if (channelType == Enum_Channel_Type.IN)
                        {
                            var channelData = groupModel.InDisplays.First(p => p.GUID == guid);
                            _groupModels.Where(p => p.Value.IsOnline).ToList()
                                .ForEach(p => _devPresetOperated.DelayAdjustment(p.Key, 1, channelData.Index, -1, control.Value));
                            channelData.Delay = control.Value;
                        }

                        if (channelType == Enum_Channel_Type.OUT)
                        {
                            var channelData = groupModel.OutDisplays.First(p => p.GUID == guid);
                            _groupModels.Where(p => p.Value.IsOnline).ToList()
                                .ForEach(p => _devPresetOperated.DelayAdjustment(p.Key, 2, channelData.Index, -1, control.Value));
                            channelData.Delay = control.Value;
                        }

                        return;
                    }

                    if (channelType == Enum_Channel_Type.IN)
                    {
                        _groups.Where(p => p.InDisplays.Any(p => p.GUID == guid))
                            .ToList()
                            .ForEach(g =>
                            {
                                if (!g.IsOnline)
                                {
                                    return;
                                }

                                var channelData =
                                    g.InDisplays.FirstOrDefault(p => p.GUID == guid);

                                _devPresetOperated.DelayAdjustment(g.Guid!, 1, channelData!.Index, -1, control.Value);
                                channelData!.Delay = control.Value; //UI直接修改
                            });
                    }

                    if (channelType == Enum_Channel_Type.OUT)
                    {
                        _groups.Where(p => p.OutDisplays != null && p.OutDisplays.Any(p => p.GUID == guid))
                            .ToList()
                            .ForEach(g =>
                            {
                                if (!g.IsOnline)
                                {
                                    return;
                                }

                                var channelData =
                                    g.OutDisplays.FirstOrDefault(p => p.GUID == guid);
                                _devPresetOperated.DelayAdjustment(g.Guid!, 2, channelData!.Index, -1, control.Value);
                                channelData!.Delay = control.Value; //UI直接修改
                            });
                    }
                }
            }
        }

        private void SetPeq(string guid, string channel, bool isGroup, Enum_Channel_Type channelType)
        {
            // The EQ always goes to the given channel key with 1 first, before any paired target
            // is chosen.
            this._devPresetOperated.EQGraphicsSettings(guid, 1, channel);
            var currentmodel = _groups.Where(p => p.IsPrimary == true && p.Guids.Contains(guid)).FirstOrDefault();
            int main = 1;
            if (currentmodel is not null)
            {
                switch (currentmodel.IsSecondary)
                {
                    // Numbers 45 and 46 are paired: a secondary 45 sends to 46, and a
                    // non-secondary 46 on input sends to 45.
                    case true when currentmodel.Number == 45:
                        main = 46;
                        break;
                    case false when currentmodel.Number == 46 && channelType == Enum_Channel_Type.IN:
                        main = 45;
                        break;
                }
            }
            else //COM || RE || HM
            {
                currentmodel = _groups.Where(p => p.Guids.Contains(guid)).FirstOrDefault();
                if (currentmodel != null && (currentmodel.IsCOM || currentmodel.IsRE || currentmodel.IsHM))
                {
                    int onemax, otuputmax;
                    if (currentmodel.IsCOM)
                    {
                        onemax = 17;
                        otuputmax = 13;
                    }
                    else if (currentmodel.IsRE || currentmodel.IsHM)
                    {
                        onemax = 13;
                        otuputmax = 9;
                    }
                    else { return; }
                    if (channelType == Enum_Channel_Type.IN)
                    {
                        // The limit depends on the type: 17/13 for COM and 13/9 for RE or HM.
                        // Below the limit the target is 9, otherwise 25. For example a COM row
                        // numbered 20 on input gets 25.
                        main = currentmodel.Number < onemax ? 9 : 25;
                    }
                    else
                    {
                        main = currentmodel.Number < otuputmax ? 9 : 25;
                    }
                }
            }

            if (isGroup)
            {
                var g = _groups.Where(p => p.IsCheck && p.IsOnline && p.InDisplays.Any(p => p.GUID.ToString() == guid))
                    .ToList();
                foreach (var group in g)
                {
                    if (group.Guids == null)
                        continue;
                    foreach (var g1 in group.Guids)
                    {
                        // Only channel keys that also exist as dictionary keys get the setting.
                        if (_groupModels.ContainsKey(g1))
                        {
                            this._devPresetOperated.EQGraphicsSettings(_groupModels[g1].Guid!, main, channel);
                        }
                    }
                }
            }
            else
            {
                if (currentmodel == null || !currentmodel.IsOnline)
                {
                    return;
                }
                if (currentmodel.Guids == null)
                    return;
                foreach (var g1 in currentmodel.Guids)
                {
                    this._devPresetOperated.EQGraphicsSettings(g1, main, channel);
                }
            }
        }

        private void SetGroupInfo(object sender)
        {
            if (sender is List<DataFrame> frames)
            {
                var result = MessageBox2.Info("修改确认", $"您确定修改主组信息？");
                if (result.Result != true)
                {
                    return;
                }
                this.store.SetOverlay(true);
                Task.Factory.StartNew((obj) =>
                {
                    this._devPresetOperated.DataFrameSetting(frames);
                }, null).Wait();
                Task.Factory.StartNew((obj) =>
                {

                    var g = _groups.Where(p => p.IsCheck && p.IsOnline).ToList();
                    if (g.Count > 0)
                    {
                        Task.Factory.StartNew((obj) =>
                        {
                            foreach (var group in g)
                            {

                                foreach (var item in _groupModels.Where(item => item.Value.Guid == group.Guid))
                                {
                                    var relateInfo =
                                        AppStoreFrame.RelatedInfoDic.FirstOrDefault(
                                            p => p.Key.StartsWith(item.Value.Guid + "M0"));
                                    var devMess =
                                        AppStoreFrame.DeviceMessDic.FirstOrDefault(p =>
                                            p.Key.StartsWith(item.Value.Guid + "M0"));
                                    if (devMess.Value == null || devMess.Value.group == null || devMess.Value.group.Count == 0)
                                    {
                                        continue;
                                    }
                                    var map = devMess.Value.group.FirstOrDefault().map; //组1-16 : 组1 - 15组map只存一组数据
                                    if (map == null)
                                    {
                                        // When the device sends no map, this default map is used.
                                        map = new Dictionary<byte, List<uint>>(3) { { 1, new List<uint>() { 0 } } };
                                        map.Add(2, new List<uint>() { 6 });
                                        map.Add(3, new List<uint>() { 8, 13, 14, 15 });
                                        map.Add(4, new List<uint>() { 24, 27 });
                                    }
                                    foreach (var frame in frames)
                                    {
                                        // Only frames whose NO matches a CND_ENV entry are
                                        // recorded; relateInfo.Value is used without a null check.
                                        var set = relateInfo.Value.CND_ENV.FirstOrDefault(p => p.NO == frame.NO);
                                        if (set != null)
                                        {
                                            AddGroupInfoToFrame(relateInfo.Value, new()
                                            {
                                                nm = frame.FRAME_SET_CMD.ToByte(),
                                                index = set.SET_CODE,
                                                map = map
                                            });
                                        }
                                    }
                                }
                            }
                        }, default).Wait();
                        CancellationTokenSource source = new(TimeSpan.FromSeconds(3));
                        // Waits 2 seconds before each device is told to re-run; the 3-second token
                        // does not cut it short.
                        Task.Delay(2000, source.Token).Wait();
                        Task.Factory.StartNew((obj) =>
                        {
                            foreach (var group in g)
                            {
                                GlobalManager.CommunicationSer.DevRunNotify(group.Guid);
                            }
                        }, default).Wait();
                    }
                    CheckBehavior.OperType = null;
                }, null)
                .ContinueWith(p => Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    var result = MessageBox2.Info("修改结果", "主组信息修改已经完成");
                    this.store.SetOverlay(false);
                })));
            }
        }

        private void AddGroupInfoToFrame(DevRelatedInfo relateInfo, ProGroup group)
        {
            if (relateInfo.GROUP == null)
            {
                relateInfo.GROUP = new List<ProGroup>();
            }
            // Entries are keyed by (nm, index); a repeat merges its map values into the existing
            // entry without duplicates.
            var g = relateInfo.GROUP.FirstOrDefault(p => p.nm == group.nm && p.index == group.index);
            if (g == null)
            {
                relateInfo.GROUP.Add(group);
            }
            else
            {
                foreach (var item in group.map)
                {
                    var list = g.map.FirstOrDefault(p => p.Key == item.Key);
                    if (list.Value == null)
                    {
                        g.map.Add(item.Key, item.Value);
                    }
                    else
                    {
                        foreach (var item1 in item.Value)
                        {
                            if (!list.Value.Contains(item1))
                            {
                                list.Value.Add(item1);
                            }
                        }
                    }
                }
            }
        }

        private void OnEQMiniChartClick(object parameter)
        {
            if (parameter is WaveGraphView view)
            {
                this.store.SetOverlay(true);
                var channelData = GetChannelDataFromSender(view.Tag);
                // Input EQ reads "S105" with index 1; output reads "S901" with index 2.
                var channel = channelData.Channel == "IN" ? "S105" : "S901";
                int index = channelData.Channel == "IN" ? 1 : 2;
                var g = _groups.Where(p => p.InDisplays.Any(p => p.GUID == channelData.GUID) && p.IsPrimary == true && p.IsCheck && p.IsOnline)
                    .Select(g => 
                    {
                        var last = g.InPresets.LastOrDefault();
                        string? preset = null;
                        if (index == 2)
                        {
                            // An output read needs both an input and an output preset; the entry
                            // is "<guid>,<NO>".
                            preset = last != null && g.OutPresets.LastOrDefault() != null ? $"{g.Guid},{g.OutPresets.LastOrDefault().Preset.NO}" : null;
                        }
                        else
                        {
                            preset = last != null ? $"{g.Guid},{last.Preset.NO}" : null;
                        }
                        
                        return preset;
                     })
                    .Where(p => p != null)
                    .ToList();

                if (g.Count > 0)
                {
                    if (view.Graph == null)
                    {
                        // Every entry built above contains a comma, so this branch is never taken.
                        if (System.Text.RegularExpressions.Regex.Matches(g.FirstOrDefault(), ",").Count == 0)
                        {
                            this._devPresetOperated.PresetReadBack(new string[] {g.FirstOrDefault() }, channel);
                        }
                        else
                        {
                            var list = g.Distinct().ToList();
                            var prelist = list.ConvertAll(t => t.Split(',')[0]);
                            // The read-back is sent only when no device appears twice with
                            // different presets.
                            if (list.Count == prelist.Distinct().Count())
                            {
                                this._devPresetOperated.PresetReadBack(list.ToArray(),  channel);
                            }
                        }
                    }
                    else
                    {
                        view.Graph.Presets.List = null;
                        view.ContentPresetGraph();                        
                    }
                }
                else
                {
                    WindowsTipHelper.ErrorTip("无选择的在线预置信息无法获取图谱...", 1000);
                }
                this.store.SetOverlay(false);
            }
        }

        public void GroupSetValue(IParameters parameter)
        {
            var relation = (WaveGraphView)parameter.GetValue<object>("RootElement");
            var paramName = parameter.GetValue<string>("ParamName");
            var value = parameter.GetValue<double>("ParamValue");
            var channelData = GetChannelDataFromSender(relation);
            var channelType = channelData.Channel == "IN" ? Enum_Channel_Type.IN : Enum_Channel_Type.OUT;
            // Targets are chosen by their input channel, even when the change is for an output.
            var target = _groups.Where(g => g.IsCheck && g.IsOnline && g.InDisplays.Any(p => p.GUID == channelData.GUID)).ToList();
            switch (paramName)
            {
                case "Gain":
                    foreach (var model in target)
                    {
                        var data =
                            channelType == Enum_Channel_Type.IN
                                ? model.InDisplays.FirstOrDefault(p => p.GUID == channelData.GUID)
                                : model.OutDisplays.FirstOrDefault(p => p.GUID == channelData.GUID);
                        _devPresetOperated.GainAdjustment(model.Guid!,
                                channelType == Enum_Channel_Type.IN ? 1 : 2, data!.Index, -1, value);
                        data.Gain = value;
                    }
                    break;
                case "Delay":
                    foreach (var model in target)
                    {
                        var data =
                            channelType == Enum_Channel_Type.IN
                                ? model.InDisplays.FirstOrDefault(p => p.GUID == channelData.GUID)
                                : model.OutDisplays.FirstOrDefault(p => p.GUID == channelData.GUID);
                        _devPresetOperated.DelayAdjustment(model.Guid!,
                                channelType == Enum_Channel_Type.IN ? 1 : 2, data!.Index, -1, value);
                        data.Delay = value;
                    }
                    break;
            }
        }

        private void OnGroupCall(object parameter)
        {
            var model = AppUIHelper.FindSelectedGroup();
            if (model == null || model.IsCOM)
            {
                return;
            }

            if (!_groupModels.Any(p => p.Value.IsCheck))
            {
                return;
            }

            // SelectionChangedItem! throws if a checked row has none.
            var targets =
                _groupModels.Where(p => p.Value.IsCheck && p.Value.SelectionChangedItem!.Value == model.Number)
                .Select(p => p.Value)
                .ToList();

            GroupingWindow11 win = new GroupingWindow11 { Owner = Application.Current.MainWindow };
            if (!win.lstGuids.Any(p => p.Title == model.Guid))
            {
                win.lstGuids.Add(new ItemInfo { Title = model.Guid! });
            }

            // Number above 16 offers groups 17–24; 9–16 offers 9–16; 8 or less adds none.
            if (model!.Number > 16)
            {
                win.lstGroup.AddRange(Enumerable.Range(17, 8));
            }
            else if (model.Number > 8)
            {
                win.lstGroup.AddRange(Enumerable.Range(9, 8));
            }
            foreach (var item in targets)
            {
                if (!win.lstGuids.Any(p => p.Title == item.Guid))
                {
                    win.lstGuids.Add(new ItemInfo { Title = item.Guid! });
                }
            }
            var strGuids = string.Empty;
            if (model.IsPrimary && !model.IsSecondary)
            {
                strGuids = $"{model.Guid}";
            }

            //获取已在运行
            if (model.IsPrimary && model.IsSecondary)
            {
                // A primary that is also secondary is addressed as its M0 and M1 pair, joined by a
                // comma.
                strGuids = $"{model.Guid},{model.Guid!.Replace("M0", "M1")}";
            }
            // Matching on Guid == strGuids means the comma pair only matches a row with that exact
            // combined Guid.
            var groupmodel = _groups.FirstOrDefault(p => p.IsCheck && p.IsOnline && p.Guid == strGuids && p.SelectionChangedItem == model.Number);
            if (groupmodel != null)
            {
                //添加激活状态, 从保存的结构中找到已发结构体 用现有的参数提交
                var reportE = store!.Reports.Instance.DevJsonInfoList.FirstOrDefault(p => p.DevGuid.StartsWith(groupmodel.Guid!));
                if (reportE != null)
                {
                    var relatedInfoInxs = groupmodel.Guid!.Split(',');
                    List<DataFrame> lstDF = new();
                    var index = 1;
                    for (var i = 0; i < relatedInfoInxs.Length; i++)
                    {
                        if (reportE.GetFrames(relatedInfoInxs[i]).Any(f => f.Key.NAME == "静音" || f.Key.NAME == "音量"))
                        {
                            DataFrame df = new();
                            foreach (var frame in reportE.GetFrames(relatedInfoInxs[i]))
                            {
                                if (frame.Key.NAME == "静音" || frame.Key.NAME == "音量")
                                {
                                    var outi = ChannelType == Enum_Channel_Type.OUT ? 1 : 0;
                                    df.FRM_DEFINE_RNO_INX = (byte)(df.FRM_DEFINE_RNO_INX == 0 ? frame.Key.DEFINE_RNO.ByteArrayToInt() : df.FRM_DEFINE_RNO_INX);
                                    df.COMMAND = (byte)(df.COMMAND == 0 ? frame.Key.FRAME_OPTID.ByteArrayToInt() : df.COMMAND);
                                    // The first frame goes to output channel 13 and the later ones
                                    // to 23; input uses channel 5.
                                    var outchan = index == 1 ? 13 : 23;
                                    df.Datas.Add(new Datas
                                    {
                                        Channel = ChannelType == Enum_Channel_Type.OUT ? (ushort)outchan : (ushort)(outi + 5),
                                        CHANNEL_SIZE = "Word",
                                        ChannelSize = ChannelSize.Word,
                                        Data_SIZE = frame.Key.Ext_Set_SIZE,
                                        DataSize = DataSize.Ext,
                                        DType = DataType.Hex,
                                        Val = frame.Value.ToList().First().Value,
                                        ExtSetKey1 = nameof(GroupMask.SCOP),
                                        ExtSetVal1 = $"{model.Number}",
                                        ExtSetKey2 = nameof(GroupMask.PRES),
                                        ExtSetVal2 = "1",
                                        ExtSetKey3 = nameof(GroupMask.TYPE),
                                        ExtSetVal3 = "3",
                                        ExtSetKey4 = nameof(GroupMask.MASK),
                                        ExtSetVal4 = "1",
                                    });
                                }
                                // One data entry per channel key is enough, so the scan stops once
                                // a frame has been added.
                                if (df.Datas.Count == 1)
                                {
                                    lstDF.Add(df);
                                    index++;
                                    break;
                                }
                            }
                        }
                    }
                    var uiGroup = _groups.Where(p => p.IsCheck && p.IsOnline).ToList();

                    //灰置按钮
                    if (lstDF.Count > 0)
                    {
                        this.store.SetOverlay(true);
                        Task.Factory.StartNew((obj) =>
                        {
                            this._devPresetOperated.DataFrameSetting(lstDF);
                        }, null).Wait();
                        Task.Factory.StartNew((obj) =>
                        {
                            if (uiGroup.Count > 0)
                            {
                                Task.Factory.StartNew((obj) =>
                                {
                                    foreach (var group in uiGroup)
                                    {

                                        foreach (var item in _groupModels.Where(item => item.Value.Guid == group.Guid))
                                        {
                                            var relateInfo =
                                                AppStoreFrame.RelatedInfoDic.FirstOrDefault(
                                                    p => p.Key.StartsWith(item.Value.Guid + "M0"));
                                            var devMess =
                                                AppStoreFrame.DeviceMessDic.FirstOrDefault(p =>
                                                    p.Key.StartsWith(item.Value.Guid + "M0"));
                                            if (devMess.Value == null || devMess.Value.group == null || devMess.Value.group.Count == 0)
                                            {
                                                continue;
                                            }
                                            var map = devMess.Value.group.FirstOrDefault().map; //组1-16 : 组1 - 15组map只存一组数据
                                            if (map == null)
                                            {
                                                map = new Dictionary<byte, List<uint>>(3) { { 1, new List<uint>() { 0 } } };
                                                map.Add(2, new List<uint>() { 6 });
                                                map.Add(3, new List<uint>() { 8, 13, 14, 15 });
                                                map.Add(4, new List<uint>() { 24, 27 });
                                            }
                                            AddGroupInfoToFrame(relateInfo.Value, new()
                                            {
                                                nm = DevOperate.Enum_Cmd_Type.P,
                                                index = 3,
                                                map = map
                                            });
                                        }
                                    }
                                }, default).Wait();
                                CancellationTokenSource source = new(TimeSpan.FromSeconds(1));
                                Task.Delay(1000, source.Token).Wait();
                                Task.Factory.StartNew((obj) =>
                                {
                                    foreach (var group in uiGroup)
                                    {
                                        GlobalManager.CommunicationSer.DevRunNotify(group.Guid);
                                    }
                                }, default).Wait();
                                source.Dispose();
                            }
                            IGroupingMsg msg = new IGroupingMsg { sDat = strGuids, oDat = lstDF.ToByte() };
                            win.FBoxMustSeconds.Text = "3";
                            win.DataLoad(msg);
                            // ShowDialog is called from a pool thread here, not the UI thread.
                            var result = win.ShowDialog();
                            var times = 3000;
                            if (win.RbtnClickOK == true)
                            {
                                times += win.LastWaitTimes;
                            }
                            Task.Delay(times).Wait();
                            CheckBehavior.OperType = null;
                            win.Dispose();
                        }, null)
                        .ContinueWith(p => Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                           
                            if (win.RbtnLoop == true)
                            {
                                var result = MessageBox2.Info("LOOP贯通", "除POW打开以外结构不发送OFF命令", "继续操作");
                            }
                            else
                            {
                                if (win.RbtnClickOK != true)
                                {
                                    if ((strGuids != "COM") && win.RbtnHide == false && win.RbtnHideDly == false)
                                    {
                                        var result = MessageBox2.Info("无线发射器组员设备", "瞬灭、关闭开窗口统一台数并禁止修改");
                                    }
                                }
                                else
                                {
                                    var result = MessageBox2.Info("主组设置", "限制编制数,一级二级联动/防误操作,保存无线发射器常规参数");
                                }
                            }
                            this.store.SetOverlay(false);
                        })));
                    }
                }
            }
            // The window is shown again with no frame data whatever the path above took.
            IGroupingMsg msg1 = new IGroupingMsg { sDat = strGuids, oDat = null };
            win.FBoxMustSeconds.Text = "1";
            win.DataLoad(msg1);
            win.ShowDialog();
        }

        //设备命名
        private void SetDeviceName(object sender)
        {
            if (sender is AddSubtractControl control)
            {
                if (control.Tag is Guid guid)
                {
                    // Name controls carry "<guid>CM0", and removing "CM0" gives the row key.
                    var model = Groups.FirstOrDefault(p => p.Guid == guid.ToString().Replace("CM0", "")); //设备标记在COM下
                    if (model == null)
                    {
                        return;
                    }

                    if (string.Compare(model.Name, control.Text, StringComparison.CurrentCulture) == 0)
                    {
                        return;
                    }

                    this.store.SetOverlay(true);
                    Task.Factory.StartNew((obj) =>
                    {

                        var strForm = TransDataUtils.GetStrForm(control.Text);
                        foreach (var group in _groupModels)
                        {
                            //批量名称与组相同但没有被选中
                            if (group.Key != guid.ToString().Replace("CM0", "") && group.Value.Name == model.Name)
                            {
                                continue;
                            }

                            //只有勾选时执行代码
                            if (group.Key != guid.ToString().Replace("CM0", "") && group.Value.IsCheck == false)
                            {
                                continue;
                            }

                            this._devPresetOperated.DataFrameSetting(new()
                            {
                                new DataFrame()
                                {
                                    SERIAL = false,
                                    FRM_DEFINE_RNO_INX = 0x06,
                                    COMMAND = 0x08,
                                    Datas =
                                    {
                                        new Datas()
                                        {
                                            Channel = 6,
                                            CHANNEL_SIZE = "Byte",
                                            ChannelSize = ChannelSize.Byte,
                                            DType = DataType.Hex,
                                            Data_SIZE = 16,
                                            ValSizeChar = 32,
                                            DataSize = DataSize.Val,
                                            Val = strForm.Select(p => p.Data_DESCS.ToByte()).Join()
                                        }
                                    }
                                }
                            }, group.Key);
                            group.Value.Name = control.Text;
                            CancellationTokenSource source = new CancellationTokenSource(TimeSpan.FromSeconds(1));
                            // Waits one second per device between the write and the re-run notice.
                            Task.Delay(1000, source.Token).Wait();
                            GlobalManager.CommunicationSer.DevRunNotify(group.Key);
                        }

                        CheckBehavior.OperType = null;
                    }, null)
                    .ContinueWith(p => Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        var result = MessageBox2.Info("设备命名", "设备命名修改完成");
                        this.store.SetOverlay(false);
                    })));
                }
            }
        }

        //设备标记
        private void SetMARK(object parameter, bool isGroup)
        {
            if (parameter is string strMark)
            {
                // The last 36 characters of the parameter are a GUID and the rest is the mark;
                // input shorter than 36 characters makes Substring throw.
                var groups = _groups.Where(p => p.InDisplays.Any(p => p.GUID == Guid.Parse(strMark.Substring(strMark.Length - 36)))).ToList();
                if (groups.Count == 0)
                {
                    return;
                }

                this.store.SetOverlay(true);
                Task.Factory.StartNew((obj) =>
                {
                    if (isGroup)
                    {
                        foreach (var group in groups)
                        {
                            if (!group.IsCheck)
                            {
                                continue;
                            }
                            // In group mode only checked rows with the same Number as the first
                            // checked row are written.
                            if (group.Number != groups.FirstOrDefault(p => p.IsCheck).Number)
                            {
                                continue;
                            }

                            this._devPresetOperated.DataFrameSetting(new()
                            {
                                new DataFrame()
                                {
                                    FRM_DEFINE_RNO_INX = 0x07,
                                    COMMAND = 0x08,
                                    SERIAL = false,
                                    Datas =
                                    {
                                        new Datas()
                                        {
                                            Channel = 6,
                                            CHANNEL_SIZE = "Byte",
                                            ChannelSize = ChannelSize.Byte,
                                            DType = DataType.Hex,
                                            Data_SIZE = 16,
                                            ValSizeChar = 32,
                                            DataSize = DataSize.Val,
                                            Val = strMark.Substring(0, strMark.Length - 36)
                                        }
                                    }
                                }
                            }, group.Guid);

                            group.Mark = strMark.Substring(0, strMark.Length - 36);
                            CancellationTokenSource source = new CancellationTokenSource(TimeSpan.FromSeconds(1));
                            Task.Delay(1000, source.Token).Wait();
                            GlobalManager.CommunicationSer.DevRunNotify(group.Guid);
                        }

                        CheckBehavior.OperType = null;
                        return;
                    }

                    foreach (var group in groups)
                    {
                        // Without group mode, rows are written only if their mark equals the first
                        // row's current mark.
                        if (group.Mark != groups[0].Mark)
                        {
                            continue;
                        }

                        this._devPresetOperated.DataFrameSetting(new()
                        {
                            new DataFrame()
                            {
                                FRM_DEFINE_RNO_INX = 0x07,
                                COMMAND = 0x08,
                                SERIAL = false,
                                Datas =
                                {
                                    new Datas()
                                    {
                                        Channel = 6,
                                        CHANNEL_SIZE = "Byte",
                                        ChannelSize = ChannelSize.Byte,
                                        DType = DataType.Hex,
                                        Data_SIZE = 16,
                                        ValSizeChar = 32,
                                        DataSize = DataSize.Val,
                                        Val = strMark.Substring(0, strMark.Length - 36)
                                    }
                                }
                            }
                        }, group.Guid);

                        group.Mark = strMark.Substring(0, strMark.Length - 36);
                        CancellationTokenSource source = new CancellationTokenSource(TimeSpan.FromSeconds(1));
                        Task.Delay(1000, source.Token).Wait();
                        GlobalManager.CommunicationSer.DevRunNotify(group.Guid);
                    }

                    CheckBehavior.OperType = null;
                    return;
                }, null)
                .ContinueWith(p => Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    var result = MessageBox2.Info("设备备注", "设备备注修改完成");
                    this.store.SetOverlay(false);
                })));
            }
        }

        private void OnNavigation(object parameter)
        {
            GroupsView.OfType<GroupModel>()
                .ToList()
                .ForEach(p => p.IsNavigation = ChannelType == Enum_Channel_Type.IN);
        }

        private void OnBatchOperation(object parameter)
        {
            EventListView win = new EventListView
            {
                Owner = Application.Current.MainWindow
            };
            StandardGantte ganttChart = new StandardGantte(win.ImgGantt);
            ganttChart.Draw();
            win.ShowDialog();
        }
    }
}
