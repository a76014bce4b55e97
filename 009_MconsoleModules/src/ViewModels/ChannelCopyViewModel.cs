/*
 * Drives a dialog that copies settings from one device to another. Opening the dialog lists every
 * device record in CSysMess.GuidAndDevRel that has a DeviceObject and offers three channel types.
 * Choosing a source device rebuilds the target list without it, and choosing a target fills the
 * source channel list and the target channel check boxes. The check boxes and the ParamAll and
 * ChannelAll flags are kept in step through IsCheckEvent and the two select-all commands. OKClick
 * then gathers the ticked channel ids and parameter names, copies either channel by channel or the
 * whole device, and calls CancelClick with "Close".
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Interface;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    public partial class ChannelCopyViewModel : WinViewModelBase
    {

        #region 全局参数

        /// <summary>
        /// Starts ticked, matching the parameter items that CreatePatamList creates already
        /// selected.
        /// </summary>
        private bool _paramAll = true;

        /// <summary>
        /// 参数全选框
        /// </summary>
        public bool ParamAll
        {
            get { return _paramAll; }
            set { SetProperty(ref _paramAll, value); }
        }

        /// <summary>
        /// ChannelCheckEvent overwrites this whenever a target channel box changes.
        /// </summary>
        private bool _channelAll = true;
        /// <summary>
        /// 通道全选框
        /// </summary>
        public bool ChannelAll
        {
            get { return _channelAll; }
            set { SetProperty(ref _channelAll, value); }
        }


        private string _lang_ChannelType;

        private IFIROperated _fIROperated;

        #endregion

        #region  全局控件

        /// <summary>
        /// Filled in OnDialogOpened; each item's Value is the device guid and its DeviceInfo is the
        /// record itself.
        /// </summary>
        private ObservableCollection<ComboxItemStrInfo> _sourceDeviceList;

        /// <summary>
        /// 源设备
        /// </summary>
        public ObservableCollection<ComboxItemStrInfo> SourceDeviceList
        {
            get { return _sourceDeviceList; }
            set { SetProperty(ref _sourceDeviceList, value); }
        }
        private ComboxItemStrInfo _sourceDevice;
        /// <summary>
        /// 源设备选择
        /// </summary>
        public ComboxItemStrInfo SourceDevice
        {
            get { return _sourceDevice; }
            set { SetProperty(ref _sourceDevice, value); }
        }
        /// <summary>
        /// Rebuilt by SourceDeviceSelected; its items hold a Clone() of the source list's record
        /// rather than the record object.
        /// </summary>
        private ObservableCollection<ComboxItemStrInfo> _targetDeviceList;
        /// <summary>
        /// 目标设备列表
        /// </summary>
        public ObservableCollection<ComboxItemStrInfo> TargetDeviceList
        {
            get { return _targetDeviceList; }
            set { SetProperty(ref _targetDeviceList, value); }
        }
        private ComboxItemStrInfo _targetDevice;

        /// <summary>
        /// 目标设备选择
        /// </summary>
        public ComboxItemStrInfo TargetDevice
        {
            get { return _targetDevice; }
            set { SetProperty(ref _targetDevice, value); }
        }

        /// <summary>
        /// Built by ChannelTypeSelected from the source device's channels; each entry carries the
        /// channel name and its Id as a string.
        /// </summary>
        private ObservableCollection<ComboxItemStr> _sourceChannelList;
        /// <summary>
        /// 源设备选择的通道
        /// </summary>
        public ObservableCollection<ComboxItemStr> SourceChannelList
        {
            get { return _sourceChannelList; }
            set { SetProperty(ref _sourceChannelList, value); }
        }
        private ComboxItemStr _sourceChannel;
        /// <summary>
        /// 源通道选择
        /// </summary>
        public ComboxItemStr SourceChannel
        {
            get { return _sourceChannel; }
            set { SetProperty(ref _sourceChannel, value); }
        }
        /// <summary>
        /// Target device channels of the chosen type as check boxes; the Values of the ticked ones
        /// become the channel ids handed to DataCopy.
        /// </summary>
        private ObservableCollection<CheckBoxItem> _targetChannelist;
        /// <summary>
        /// 目标设备选择的通道
        /// </summary>
        public ObservableCollection<CheckBoxItem> TargetChannelist
        {
            get { return _targetChannelist; }
            set { SetProperty(ref _targetChannelist, value); }
        }
        private ComboxItemStr _targetChannel;
        /// <summary>
        /// 目标通道选择
        /// </summary>
        public ComboxItemStr TargetChannel
        {
            get { return _targetChannel; }
            set { SetProperty(ref _targetChannel, value); }
        }
        /// <summary>
        /// Three entries whose Value is an Enum_Channel_Type name, parsed back to the enum in
        /// ChannelSelected.
        /// </summary>
        private ObservableCollection<ComboxItemStr> _channelTypeList;
        /// <summary>
        /// 通道种类
        /// </summary>
        public ObservableCollection<ComboxItemStr> ChannelTypeList
        {
            get { return _channelTypeList; }
            set { SetProperty(ref _channelTypeList, value); }
        }

        private ComboxItemStr _channelType;
        /// <summary>
        /// 选择的通道种类
        /// </summary>
        public ComboxItemStr ChannelType
        {
            get { return _channelType; }
            set { SetProperty(ref _channelType, value); }
        }

        /// <summary>
        /// Parameter check boxes; the Values of the ticked ones become the module names passed to
        /// the copy calls.
        /// </summary>
        private ObservableCollection<CheckBoxItem> _paramterList;
        /// <summary>
        /// 参数集合
        /// </summary>
        public ObservableCollection<CheckBoxItem> ParamterList
        {
            get { return _paramterList; }
            set { SetProperty(ref _paramterList, value); }
        }

        #endregion

        #region 命令

        /// <summary>
        /// Each command below is created on first read and the same instance is reused afterwards.
        /// </summary>
        private DelegateCommand _sourceDeviceCommand;
        /// <summary>
        /// 源设备命令
        /// </summary>
        public DelegateCommand SourceDeviceCommand
        {
            get { return _sourceDeviceCommand ?? (_sourceDeviceCommand = new DelegateCommand(SourceDeviceSelected)); }
        }

        private DelegateCommand _targetDeviceCommand;
        /// <summary>
        /// 目标设备
        /// </summary>
        public DelegateCommand TargetDeviceCommand
        {
            get { return _targetDeviceCommand ?? (_targetDeviceCommand = new DelegateCommand(TargetDeviceSelected)); }
        }
        private DelegateCommand _channelTypeCommand;
        /// <summary>
        /// 通道种类
        /// </summary>
        public DelegateCommand ChannelTypeCommand
        {
            get { return _channelTypeCommand ?? (_channelTypeCommand = new DelegateCommand(ChannelTypeSelected)); }
        }
        private DelegateCommand _channelCommand;
        /// <summary>
        /// 源通道
        /// </summary>
        public DelegateCommand ChannelCommand
        {
            get { return _channelCommand ?? (_channelCommand = new DelegateCommand(ChannelSelected)); }
        }

        private DelegateCommand _paramALLCommand;
        /// <summary>
        /// 参数全选命令
        /// </summary>
        public DelegateCommand ParamALLCommand
        {
            get { return _paramALLCommand ?? (_paramALLCommand = new DelegateCommand(PatamAllMethod)); }
        }
       
        private DelegateCommand _ChannelALLCommand;

        public DelegateCommand ChannelALLCommand
        {
            get { return _ChannelALLCommand ?? (_ChannelALLCommand = new DelegateCommand(ChannelAllMethod)); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 源设备
        /// </summary>
        private void SourceDeviceSelected()
        {
            // The collection is emptied and refilled in place, so the bound instance stays the
            // same.
            TargetDeviceList.Clear();
            for (int i = 0; i < SourceDeviceList.Count; i++)
            {
                // When no second device is set, the current device (its guid) is treated as the
                // source; its info is cloned into DeviceInfo_1 and it is left out of the targets.
                if(DeviceInfo.DeviceInfo_2==null)
                {
                    // The ?. gives null when there is no current device, so no element matches and
                    // every element becomes a target.
                    if (SourceDeviceList[i].Value.Equals(CSysMess.CurDevRel?.guid))
                    {
                        DeviceInfo.DeviceInfo_1 = new DevRelatedInfo();
                        // The clone comes from the selected SourceDevice rather than from element
                        // i, so this branch needs a source already chosen.
                        DeviceInfo.DeviceInfo_1 = (DevRelatedInfo)SourceDevice.DeviceInfo.Clone();
                        continue;
                    }
                    // Each target carries its own Clone of the record rather than the list's
                    // object.
                    TargetDeviceList.Add(new ComboxItemStrInfo { ProName = SourceDeviceList[i].ProName, Value = SourceDeviceList[i].Value, DeviceInfo = (DevRelatedInfo)SourceDeviceList[i].DeviceInfo.Clone() });
                }
                else
                {
                    // Element i is left out when it is the second device.
                    if (!DeviceInfo.DeviceInfo_2.Equals(SourceDeviceList[i].DeviceInfo))
                    {
                        TargetDeviceList.Add(new ComboxItemStrInfo { ProName = SourceDeviceList[i].ProName, Value = SourceDeviceList[i].Value, DeviceInfo = (DevRelatedInfo)SourceDeviceList[i].DeviceInfo.Clone() });
                    }
                    else
                    {
                        DeviceInfo.DeviceInfo_1 = new DevRelatedInfo();
                        DeviceInfo.DeviceInfo_1 = (DevRelatedInfo)SourceDevice.DeviceInfo.Clone();
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// 判断源设备种类
        /// </summary>
        /// <param name="value"></param>
        private Enum_Channel_Type GetChannelType(string value)
        {
            // The checks run in this order, so a name containing both "1661" and "1651" gives DI;
            // a name with none of the three gives NETWORK_IV, the same as one containing "2421". A
            // null value throws.
            if(value.Contains("1661"))
            {
                return Enum_Channel_Type.DI;
            }
            else if (value.Contains("1651"))
            {
                return Enum_Channel_Type.LD;
            }
            else if (value.Contains("2421"))
            {
                return Enum_Channel_Type.NETWORK_IV;
            }
            return Enum_Channel_Type.NETWORK_IV;
        }

        /// <summary>
        /// Builds one pre-ticked check box per model that AppDev.GetParamModels returns for param,
        /// with the model's Name as both label and value; an empty model list gives an empty
        /// collection.
        /// </summary>
        private ObservableCollection<CheckBoxItem> CreatePatamList(string param)
        {
            ObservableCollection<CheckBoxItem> tempItems = new ObservableCollection<CheckBoxItem>();
            List<ParamModel> paramList = AppDev.GetParamModels(param);
            for (int i = 0; i < paramList.Count; i++)
            {
                // IsSelected is set inside the initializer, so CheckEvent already runs here,
                // before any handler can be attached to IsCheckEvent.
                tempItems.Add(new CheckBoxItem { ProName = paramList[i].Name, Value = paramList[i].Name, IsSelected = true });
            }
            return tempItems;
        }


        /// <summary>
        /// 通道种类
        /// </summary>
        private void ChannelTypeSelected()
        {
            // Lists the selected source device's channels whose DevCode equals its DeviceId; the
            // chosen ChannelType does not filter them here. SourceDevice must be set, or this line
            // throws.
            int id = SourceDevice.DeviceInfo.DeviceId;
            var result = from s2 in SourceDevice.DeviceInfo.Channels
                         where id == s2.DevCode
                         select s2;
            ObservableCollection<ComboxItemStr> temItems = new ObservableCollection<ComboxItemStr>();
            foreach (var item in result)
            {
                temItems.Add(new ComboxItemStr { ProName = item.Name, Value = item.Id.ToString() });
            }
            // Replacing the collection goes through SetProperty so the view rebinds; the first
            // channel becomes the selection, and on an empty result SourceChannel keeps its
            // previous value.
            SourceChannelList = temItems;
            if (SourceChannelList.Count != 0)
                SourceChannel = SourceChannelList[0];
        }
        /// <summary>
        /// 源通道
        /// </summary>
        private void ChannelSelected()
        {
            // The old boxes are cleared before the null check, so with no target device the list
            // is left empty and only the prompt appears.
            TargetChannelist?.Clear();
            if (TargetDevice == null)
            {
                XMessageBox.Show("请选择目标设备", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            int id = TargetDevice.DeviceInfo.DeviceId;
            // Keeps the target's own channels (DevCode equal to its DeviceId) whose type matches
            // ChannelType; that Value is parsed again for each channel. For example, with
            // ChannelType Value "LD" only the target's LD channels are listed.
            var result = from s1 in TargetDevice.DeviceInfo.Channels
                         where s1.DevCode == id && (DevOperate.Enum_Channel_Type)Enum.Parse(typeof(DevOperate.Enum_Channel_Type), ChannelType.Value) == s1.ChannelType
                         select s1;
            ObservableCollection<CheckBoxItem> temItems = new ObservableCollection<CheckBoxItem>();
            foreach (var item in result)
            {
                // Boxes start unticked, and each reports to ChannelCheckEvent, which keeps
                // ChannelAll in step.
                CheckBoxItem checkItem = new CheckBoxItem { ProName = item.Name, Value = item.Id.ToString() };
                checkItem.IsCheckEvent += ChannelCheckEvent;
                temItems.Add(checkItem);
            }
            TargetChannelist = temItems;
        }

        /// <summary>
        /// 通道全选
        /// </summary>
        private void ChannelAllMethod()
        {
            if (TargetChannelist != null)
            {
                // Setting IsSelected raises ChannelCheckEvent for each item, which recomputes
                // ChannelAll as the loop runs, so the ticked value is read once before it.
                bool all = ChannelAll;
                for (int i = 0; i < TargetChannelist.Count; i++)
                {
                    TargetChannelist[i].IsSelected = all;
                }
            }
        }

        /// <summary>
        /// 参数全选
        /// </summary>
        private void PatamAllMethod()
        {
            if (ParamterList != null)
            {
                for (int i = 0; i < ParamterList.Count; i++)
                {
                    // Copies ParamAll onto each parameter box; unlike ChannelAllMethod, it reads
                    // ParamAll again on each pass.
                    ParamterList[i].IsSelected = ParamAll;
                }
            }
        }
        /// <summary>
        /// 目标设备
        /// </summary>
        private void TargetDeviceSelected()
        {
            // Refreshes the source channel list first and then the target channel boxes for the
            // newly chosen target.
            ChannelTypeSelected();
            ChannelSelected();
            CheckChannelType();
        }

        #endregion

        #region 重写父类方法



        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="dp"></param>
        public override void OKClick(IDialogParameters dp)
        {
            // A cancel argument wins over an OK argument when both are present.
            if (dp.TryGetValue(CommomParam.ArgCancel, out string Key))
            {
                CancelClick(Key);
            }
            else if (dp.TryGetValue(CommomParam.ArgOK, out string key))
            {
                //通道功能
                if (key.Equals(CommomParam.OperateChannelCopy))
                {
                    // SourceDevice, TargetDevice, SourceChannel, TargetChannelist and ParamterList
                    // must all be set here; a missing one throws before any copying.
                    DevRelatedInfo sourceDevice = SourceDevice.DeviceInfo;
                    DevRelatedInfo targetDevice = TargetDevice.DeviceInfo;
                    //源通道
                    DevMess sourceData = sourceDevice.DeviceObject;
                    //目标设备
                    DevMess targetData = targetDevice.DeviceObject;
                    // The channel type handed to the copy comes from the source device's name
                    // through GetChannelType, not from the ChannelType selection.
                    Enum_Channel_Type Type = GetChannelType(sourceDevice.DeviceName);
                    //获取源参数
                    string sourceChannel = SourceChannel.Value;
                    //获取目标参数
                    List<string> targetChannel = new List<string>();
                    // Only ticked boxes count; with none ticked, DataCopy makes no calls, yet the
                    // completion message still shows.
                    for (int i = 0; i < TargetChannelist.Count; i++)
                    {
                        if (TargetChannelist[i].IsSelected)
                        {
                            targetChannel.Add(TargetChannelist[i].Value);
                        }
                    }
                    List<string> modules = new List<string>();
                    // Parameter names are taken from the ticked boxes in list order.
                    for (int i = 0; i < ParamterList.Count; i++)
                    {
                        if (ParamterList[i].IsSelected)
                        {
                            modules.Add(ParamterList[i].Value);
                        }
                    }
                    //数据拷贝
                    DataCopy(sourceData, targetData, sourceDevice, sourceChannel, targetChannel, modules, Type);
                    XMessageBox.Show("通道复制完成", "提示", MessageBoxButton.OK, MessageBoxImage.Information);

                }
                //设备功能
                else if (key.Equals(CommomParam.OperateDeviceCopy))
                {
                    // A whole-device copy can take long, so it runs only after the user confirms
                    // with OK; if cancelled, the dialog closes without a completion message.
                    if(XMessageBox.Show("设备复制过程可能会花费较长时间，是否确定执行？","提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                    {
                        DevRelatedInfo sourceDevice = SourceDevice.DeviceInfo;
                        DevRelatedInfo targetDevice = TargetDevice.DeviceInfo;
                        //源通道
                        DevMess sourceData = sourceDevice.DeviceObject;
                        //目标设备
                        DevMess targetData = targetDevice.DeviceObject;
                        // The whole-device copy is given the two FIRData objects, the source
                        // record, the target DevMess and this source-derived type.
                        Enum_Channel_Type Type = GetChannelType(sourceDevice.DeviceName);
                        //获取源参数
                        string sourceChannel = SourceChannel.Value;
                        //获取目标参数
                        List<string> targetChannel = new List<string>();
                        for (int i = 0; i < TargetChannelist.Count; i++)
                        {
                            if (TargetChannelist[i].IsSelected)
                            {
                                targetChannel.Add(TargetChannelist[i].Value);
                            }
                        }
                        List<string> modules = new List<string>();
                        for (int i = 0; i < ParamterList.Count; i++)
                        {
                            if (ParamterList[i].IsSelected)
                            {
                                modules.Add(ParamterList[i].Value);
                            }
                        }
                        //数据拷贝
                        DevCopy(sourceData.FIRData, targetData.FIRData, sourceDevice, targetData, Type);
                        XMessageBox.Show("操作已完成", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                {
                    // Any other OK key only raises OKEvent and reports completion before the same
                    // closing step.
                    OKEvent?.Invoke();
                    XMessageBox.Show("操作已完成", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                // Runs after every OK path, including when the device copy was declined.
                CancelClick("Close");
            }
        }

        /// <summary>
        /// 数据拷贝
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="targetData"></param>
        private void DataCopy(DevMess sourceData, DevMess targetData,DevRelatedInfo devRelated, string sourceChannel,List<string> targetChannel,List<string> modules, Enum_Channel_Type channelType)
        {
            // Makes one DevCopyChannel call per ticked target channel, in list order, each copying
            // the same source channel with the same modules. For example, ticked channels "3" and
            // "5" give two calls: source to 3, then source to 5.
            foreach (var channel in targetChannel)
            {
                 DevCopyChannel(sourceData, targetData, modules, channelType, sourceChannel, channel, devRelated.DeviceName);
            }

        }
        /// <summary>
        /// 参数全选
        /// </summary>
        private void ParamCheckEvent()
        {
            // ParamAll becomes true only when every parameter box is ticked; the loop stops at the
            // first unticked one, and an empty list yields true.
            if (ParamterList == null)
                return;
            for (int i = 0; i < ParamterList.Count; i++)
            {
                if (!ParamterList[i].IsSelected)
                {
                    ParamAll = false;
                    return;
                }
            }
            ParamAll = true;
        }

        /// <summary>
        /// 通道全选
        /// </summary>
        private void ChannelCheckEvent()
        {
            // The same rule for ChannelAll: with boxes ticked, ticked, unticked it becomes false
            // at the third; with no boxes it becomes true.
            if (TargetChannelist == null)
                return;
            for (int i = 0; i < TargetChannelist.Count; i++)
            {
                if (!TargetChannelist[i].IsSelected)
                {
                    ChannelAll = false;
                    return;
                }
            }
            ChannelAll = true;
        }

        /// <summary>
        ///  窗体打开事件
        /// </summary>
        /// <param name="parameters"></param>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            //初始化Combox数据
            // The device menu's devices (their records) that hold their data (DevMess).
            SourceDeviceList = new ObservableCollection<ComboxItemStrInfo>();
            // Only records whose DeviceObject is set are offered; the label falls back to the IP
            // when devname is null, and Value holds the guid that SourceDeviceSelected compares
            // with the current device.
            foreach (DevRelatedInfo device in CSysMess.GuidAndDevRel.Values.Where(d => d.DeviceObject != null))
            {
                SourceDeviceList.Add(new ComboxItemStrInfo { ProName = device.devname ?? device.ip, Value = device.guid, DeviceInfo = device });
            }
            ChannelTypeList = new ObservableCollection<ComboxItemStr>();
            // Value holds the enum name so that ChannelSelected can parse it back; with this
            // order, NETWORK_IV becomes the default selection below.
            ChannelTypeList.Add(new ComboxItemStr { ProName = _lang_ChannelType, Value = Enum_Channel_Type.NETWORK_IV.ToString() });
            ChannelTypeList.Add(new ComboxItemStr { ProName = _lang_ChannelType, Value = Enum_Channel_Type.LD.ToString() });
            ChannelTypeList.Add(new ComboxItemStr { ProName = _lang_ChannelType, Value = Enum_Channel_Type.DI.ToString() });
            ChannelType = ChannelTypeList[0];

            // Targets and parameters start empty; SourceDeviceSelected fills the targets once a
            // source is chosen.
            TargetDeviceList = new ObservableCollection<ComboxItemStrInfo>();
            ParamterList = new ObservableCollection<CheckBoxItem>();
        }

        /// <summary>
        /// Only stores the injected service; the lists are built in OnDialogOpened, so they stay
        /// null until the dialog opens.
        /// </summary>
        public ChannelCopyViewModel(IFIROperated fIROperated)
        {
            _fIROperated = fIROperated;
        }
        #endregion
    }
}
