using Mconsole.Commom.Helper;
using Mconsole.Commom.Interface;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.EQ;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Mconsole.Modules.ViewModels.Wins.Group
{
    /// <summary>
    /// Holds one device, group or node entry in the device tree, with its channel lists, presets
    /// and status. Commands forward to events that the owning view model handles.
    /// </summary>
    public class GroupModel : BindableBase, ICloneable, IDisposable
    {
        private readonly IDevPresetOperated _devPresetOperated;
        public AsyncCommand<object> PresetLoadCommand { get; private set; }
        public DelegateCommand<object> ExpandedCommand { get; private set; }
        private DelegateCommand<object> _setValueCommand;
        public DelegateCommand<object> SetValueCommand { get => _setValueCommand; }
        private DelegateCommand<object> _groupSetValueCommand;
        public DelegateCommand<object> GroupSetValueCommand { get => _groupSetValueCommand; }

        public event Action<object> DeviceTabSetValueEvent;
        public event Action<object> GroupTabSetValueEvent;
        public event Action<object> ExpandedEvent;
        /// <summary>
        /// Only this constructor creates the commands. An instance made with the empty constructor
        /// has null commands and no preset service.
        /// </summary>
        public GroupModel(IDevPresetOperated devPresetOperated)
        {
            this._devPresetOperated = devPresetOperated;
            // The command passes its cancellation token on to the PresetEvent handler, so a preset
            // load can be cancelled from the UI.
            this.PresetLoadCommand = new AsyncCommand<object>(this.OnPresetLoad);
            this.ExpandedCommand = new DelegateCommand<object>(this.OnExpanded);
            this._setValueCommand = new DelegateCommand<object>(this.OnDeviceSetValue);
            this._groupSetValueCommand = new DelegateCommand<object>(this.OnGroupSetValueCommand);
        }
        public GroupModel()
        {

        }
        public event Func<object, CancellationToken, Task> PresetEvent;
        private async Task OnPresetLoad(object arg1, CancellationToken token)
        {
            // A null argument or no subscriber makes the command finish at once without doing
            // anything.
            if (arg1 is null) return;
            if (PresetEvent == null) return;
            // Only the current invocation list is awaited. With several subscribers, only the last
            // handler's Task is awaited.
            await PresetEvent(arg1, token);
        }


        private UserControl _view;
        public UserControl View { get => _view; set => SetProperty(ref _view, value); }
        private DevOperate.ProGroup _groupInfo;
        public DevOperate.ProGroup GroupInfo { get => _groupInfo; set => SetProperty(ref _groupInfo, value); }
        private DevOperate.ProGain _mainGain;
        public DevOperate.ProGain MainGain { get => _mainGain; set => SetProperty(ref _mainGain, value); }
        private DevOperate.ProDevName _deviceName;
        public DevOperate.ProDevName DeviceName { get => _deviceName; set => SetProperty(ref _deviceName, value); }
        private DevOperate.ProFactoryName _factoryName;
        public DevOperate.ProFactoryName FactoryName { get => _factoryName; set => SetProperty(ref _factoryName, value); }
        private DevOperate.AMPDeviceMark _deviceMark;
        public DevOperate.AMPDeviceMark DeviceMark { get => _deviceMark; set => SetProperty(ref _deviceMark, value); }
        private DevOperate.DeviceStatus _status;
        public DevOperate.DeviceStatus Status { get => _status; set => SetProperty(ref _status, value); }

        private ObservableCollection<GroupChannel> _inList;
        public ObservableCollection<GroupChannel> Inlist { get => _inList; set => SetProperty(ref _inList, value); }
        private ObservableCollection<GroupChannel> _outList;
        public ObservableCollection<GroupChannel> Outlist { get => _outList; set => SetProperty(ref _outList, value); }
        /// <summary>A group row's channel delay controls.</summary>
        public ObservableCollection<Crl.CrlViewModelBase> Delays { get; } = new ObservableCollection<Crl.CrlViewModelBase>();
        /// <summary>A group row's EQ controls, one per channel direction.</summary>
        public ObservableCollection<Crl.CrlViewModelBase> EQs { get; } = new ObservableCollection<Crl.CrlViewModelBase>();

        /// <summary>A device row's key: the guid of the device menu row it shows.</summary>
        public string Guid { get; set; }
        private bool _isCheck;
        /// <summary>A ticked device row takes the channel gains the group screen sets.</summary>
        public bool IsCheck { get => _isCheck; set => SetProperty(ref _isCheck, value); }
        private bool _isOnline;
        /// <summary>The device has an open link.</summary>
        public bool IsOnline { get => _isOnline; set => SetProperty(ref _isOnline, value); }
        /// <summary>The group number the row belongs to (0: none).</summary>
        public byte GroupingNumber => GroupInfo?.GroupNo ?? 0;
        private DevOperate.ItemByte _selectedItemGroup;
        /// <summary>The group number picked for the row (one of the screen's Cbb_Grouplist).</summary>
        public DevOperate.ItemByte SelectedItemGroup { get => _selectedItemGroup; set => SetProperty(ref _selectedItemGroup, value); }
        private bool _isNavigation = true;
        /// <summary>True: the row shows its input channels; false: its output channels.</summary>
        public bool IsNavigation { get => _isNavigation; set => SetProperty(ref _isNavigation, value); }

        /// <summary>
        /// 节点列表
        /// 如果为0，则表示不是节点设备
        /// </summary>
        private ObservableCollection<GroupModel> _node;
        public ObservableCollection<GroupModel> Node { get => _node; set => SetProperty(ref _node, value); }
        /// <summary>
        /// 是否为节点 改用 Node.Count 判断
        /// </summary>
        private bool _isNode;
        /// <summary>
        /// Derived from Node, not from the backing field, so the setter only raises a change
        /// notification and never changes the value read back.
        /// </summary>
        public bool IsNode
        {   // 节点设备行为和普通设备或群组设备不一样 需要做区别处理
            // 该属性已废弃
            set { SetProperty(ref _isNode, value); }
            get
            {
                // A null or empty Node list both mean the entry is not a node device.
                if (this.Node == null) return false;
                return this.Node.Count > 0;
            }
        }
        /// <summary>
        /// 是否已被展开 
        /// 节点展开
        /// </summary>
        private bool _isExpanded;
        public bool IsExpanded { set => SetProperty(ref _isExpanded, value); get => _isExpanded; }
        /// <summary>
        /// 是否显示
        /// </summary>
        private bool _isVisible = true;
        public bool IsVisible { set => SetProperty(ref _isVisible, value); get => _isVisible; }
        /// <summary>
        /// 设备标签在布局中的位置
        /// </summary>
        private int _index;
        public int Index { get => _index; set => SetProperty(ref _index, value); }

        /// <summary>
        /// 是否已经加载过
        /// </summary>
        private bool _isLoad;
        public bool IsLoad
        {
            set { SetProperty(ref _isLoad, value); }
            get { return _isLoad; }
        }
        /// <summary>
        /// 发送端或接收端
        /// </summary>
        private DevOperate.Enum_Channel_Type _channelType;
        public DevOperate.Enum_Channel_Type ChannelType
        {
            get { return _channelType; }
            set { SetProperty(ref _channelType, value); }
        }



        /// <summary>
        /// 预设信息
        /// </summary>
        private DevOperate.ProPresetInfo25Q64 _preset;
        public DevOperate.ProPresetInfo25Q64 Preset { get => _preset; set => SetProperty(ref _preset, value); }
        /// <summary>
        /// 预设名称
        /// </summary>
        private string _presetName;
        public string PresetName { get => _presetName; set => SetProperty(ref _presetName, value); }
        /// <summary>
        /// 预设下拉列表
        /// </summary>
        private ObservableCollection<DevOperate.ItemUint> _presetList;
        public ObservableCollection<DevOperate.ItemUint> PresetList { get => _presetList; set => SetProperty(ref _presetList, value); }
        /// <summary>
        /// IP地址
        /// </summary>
        private string _ipAddress;
        public string IpAddress { get => _ipAddress; set => SetProperty(ref _ipAddress, value); }
        /// <summary>
        /// 设备在网数量
        /// </summary>
        private int _onlineCount;
        public int OnlineCount { get => _onlineCount; set => SetProperty(ref _onlineCount, value); }

        /// <summary>
        /// 浅克隆
        /// 只克隆基础参数
        /// 链路或通道参数并不克隆
        /// </summary>
        public object Clone()
        {

            // The clone shares Inlist, Outlist, Node, PresetList, View and the Pro* objects with
            // the source. It also shares the event subscribers and the command instances, which
            // still call back into the original.
            return this.MemberwiseClone();
        }
        /// <summary>
        /// 预设加载
        /// 程序将根据传入的index和保存环境中的keyName查找预设
        /// </summary>
        /// <param name="index">预设位置</param>
        /// <param name="key">预设名称</param>
        /// <returns></returns>
        public async Task<DevOperate.Interfaces.IResult> OnExecutePreset(int index, string key)
        {
            // The result comes from the progress callback, not from the awaited call. If the
            // callback never runs, null is returned.
            this._devPresetOperated.ProgressEvent += OnPresetExecuteProcess;
            try { await Task.Run(() => this._devPresetOperated.ExecutePreset(index, key)); }
            finally { this._devPresetOperated.ProgressEvent -= OnPresetExecuteProcess; }

            // _result is reused across loads and is never reset, so a second load starts from the
            // previous load's state.
            return this._result;
        }
        /// <summary>
        /// 应用预设超时时触发
        /// </summary>
        private void OnExecutePresetTimeOut()
        {
        }

        private DevOperate.Result<int> _result;
        private bool _isLoading;

        /// <summary>
        /// Called with progress value, upper bound and a flag. For example, value 3 and max 10 give
        /// Value 10 and Message "(3)/(10)".
        /// </summary>
        private void OnPresetExecuteProcess(double value, double max, bool result)
        {
            if (this._result == null)
                this._result = new DevOperate.Result<int>();
            // Data holds the upper bound, not the progress. Progress is only in Message.
            this._result.Data = (int)max;
            this._result.Message = $"({value})/({max})";
            // A false flag ends the load as success right away, without clearing the loading flag.
            if (!result)
            {   // 预设同步成功
                this._result.Success = true;
                return;
            }
            // Reaching the upper bound is treated as a timeout, but it is still reported as
            // Success, with the loading flag cleared.
            if (value >= max)
            {   // 超时
                this._isLoading = false;
                this._result.Success = true;
            }
        }

        public void Dispose()
        {
        }

        private void OnExpanded(object sender) => this.ExpandedEvent?.Invoke(sender);
        private void OnDeviceSetValue(object obj) => this.DeviceTabSetValueEvent?.Invoke(obj);
        private void OnGroupSetValueCommand(object obj) => this.GroupTabSetValueEvent?.Invoke(obj);
    }
}
