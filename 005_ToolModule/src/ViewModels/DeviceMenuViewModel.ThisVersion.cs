/*
 * Keeps the tool's device list in step with discovery traffic. The constructor starts
 * Global.DevConn's worker thread and routes received data to Global.ReceiveBLL. It then hooks that
 * object's broadcast and add-device events and TooLEventHelper's progress, selection and message
 * events, removing each handler before adding it. Broadcast creates a TreeNode and a
 * Global.Info.DeviceList entry for each new key and queues an info request frame on every
 * broadcast. AddDevice later fills in the device name for a known key. Deleting nodes also removes
 * their connections and registry entries and clears CurrentDevice when it pointed at them. Dispose
 * closes the thread and drops the event subscriptions.
 */
using DevOperate;
using TeltaRex;
using TeltaRex.Events;
using TeltaRex.Helper;
using TeltaRex.Model;
using PeltaNix.Model;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using ToolModule.Models;

namespace ToolModule.ViewModels
{
    public class DeviceMenuViewModel : BindableBase, IDisposable
    {
        #region 设备信息

        private readonly IEventAggregator _eventAggregator;
        private System.Timers.Timer _loadingTimer;
        private DelegateCommand<TreeNode> _delectDeviceCommand;
        private DelegateCommand _allSeletcedCommand;
        private ObservableCollection<TreeNode> _nodes = new ObservableCollection<TreeNode>();
        private TreeNode selectNode;
        private bool _allSelected;
        private bool _connSettingVisible = true;
     
        /// <summary>
        /// Marshalled as a fixed 24-char array; it is passed into every info request frame
        /// Broadcast builds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] FactoryName = new char[24];
        private int i = 1;

        public DeviceMenuViewModel(IEventAggregator eventAggregator)
        { 
            _eventAggregator = eventAggregator;

            ClickCommand = new DelegateCommand(OnClick);
            DelectAllDeviceCommand = new DelegateCommand(DelectAllDeviceClick);
            // The thread is started and received data routed to ReceiveBLL before the view model
            // subscribes to ReceiveBLL's events.
            Global.DevConn.StartThread();
            Global.DevConn.AddDataReceiveProEvent(Global.ReceiveBLL.Receive);
            Global.ReceiveBLL.Broadcast_Event -= Broadcast;
            Global.ReceiveBLL.AddDevice_Event -= AddDevice;
            Global.ReceiveBLL.Broadcast_Event += Broadcast;
            Global.ReceiveBLL.AddDevice_Event += AddDevice;

            TooLEventHelper.DeviceProgressEvent -= TooLEventHelper_DeviceProgressEvent;
            TooLEventHelper.GetSelectItemEvent -= TooLEventHelper_GetSelectItemEvent;
            TooLEventHelper.AddMessageEvent -= TooLEventHelper_AddMessageEvent;
            TooLEventHelper.DeviceProgressEvent += TooLEventHelper_DeviceProgressEvent;
            TooLEventHelper.GetSelectItemEvent += TooLEventHelper_GetSelectItemEvent;
            TooLEventHelper.AddMessageEvent += TooLEventHelper_AddMessageEvent;
        }

        /// <summary>
        /// Undoes the constructor's event subscriptions after closing the connection thread.
        /// </summary>
        public void Dispose()
        {
            Global.DevConn.CloseThread();

            TeltaRex.Global.ReceiveBLL.Broadcast_Event -= Broadcast;
            TeltaRex.Global.ReceiveBLL.AddDevice_Event -= AddDevice;

            TeltaRex.Events.TooLEventHelper.DeviceProgressEvent -= TooLEventHelper_DeviceProgressEvent;
            TeltaRex.Events.TooLEventHelper.GetSelectItemEvent -= TooLEventHelper_GetSelectItemEvent;
            TeltaRex.Events.TooLEventHelper.AddMessageEvent -= TooLEventHelper_AddMessageEvent;
        }

        public void StartToolThread()
        {
            Global.DevConn.StartThread();
        }

        /// <summary>
        /// Stopping also clears nodes, connections, the device registry and CurrentDevice through
        /// DelectAllDeviceClick.
        /// </summary>
        public void StopToolThread()
        {
            Global.DevConn.StopThread();
            //清空设备列表
            DelectAllDeviceClick();
        }
        /// <summary>
        /// Messages for keys with no node are ignored.
        /// </summary>
        private void TooLEventHelper_AddMessageEvent(string key, string msg)
        {
            TreeNode node = Nodes.FirstOrDefault(p => p.Key == key);
            if (node != null)
            {
                node.Message = msg;
            }
        }

        #endregion

        #region 设备指令

        /// <summary>
        /// 扫描
        /// </summary>
        public DelegateCommand ClickCommand { get; private set; }
        /// <summary>
        /// 一键删除所有设备
        /// </summary>
        public DelegateCommand DelectAllDeviceCommand { get; private set; }
        /// <summary>
        /// 单个删除设备
        /// </summary>
        public DelegateCommand<TreeNode> DelectDeviceCommand
        {
            get
            {
                // Each read yields a command that passes the clicked node to DelectDevice.
                return _delectDeviceCommand ?? new DelegateCommand<TreeNode>(DelectDevice);
            }
        }
        /// <summary>
        /// 全选
        /// </summary>
        public DelegateCommand AllSelectedCommand
        {
            get
            {
                return _allSeletcedCommand ?? new DelegateCommand(AllSelect_Action);
            }
        }

        #endregion
        #region 设备属性


        /// <summary>
        /// 设备显示集合
        /// </summary>
        public ObservableCollection<TreeNode> Nodes
        {
            get
            {
                return _nodes;
            }
            set
            {
                SetProperty(ref _nodes, value);
            }
        }
        /// <summary>
        /// 当前选中
        /// </summary>
        public TreeNode SelectNode
        {
            get
            {
                return selectNode;
            }
            set
            {
                // Select_Action runs only when SetProperty sees a different node, which then
                // becomes Global.Info.CurrentDevice.
                SetProperty(ref selectNode, value, Select_Action);
            }
        }
        /// <summary>
        /// 全选
        /// </summary>
        public bool AllSelected
        {
            get
            {
                return _allSelected;
            }
            set
            {
                SetProperty(ref _allSelected, value);
            }
        }
        /// <summary>
        /// 连接设置显示隐藏
        /// </summary>
        public bool ConnSettingVisible
        {
            get
            {
                return _connSettingVisible;
            }
            set
            {
                SetProperty(ref _connSettingVisible, value);
            }
        }

        /// <summary>
        /// Stops the timer if it is running; any exception is swallowed.
        /// </summary>
        private void loading_event(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (_loadingTimer.Enabled)
                {
                    _loadingTimer.Stop();
                }
            }
            catch (Exception)
            {

            }

        }
        #endregion
        #region 业务逻辑

        /// <summary>
        /// 转发信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="baseObj"></param>
        /// <param name="devInfo"></param>

        private void Broadcast(string key, object baseObj, object devInfo)
        {
            // The casts throw if the event passes other types. For an unseen key, the loading
            // indicator is hidden, the device is numbered and registered, its node is added and it
            // becomes CurrentDevice. Known keys skip straight to the frame request.
            BaseMode _baseModel = (BaseMode)baseObj;
            ProDevInf proDev = (ProDevInf)devInfo;
            bool isHave = Nodes.Any(p => p.Key == key);
            if (!isHave)
            {
                //显示设备
                _eventAggregator.GetEvent<LoadingEvent>().Publish(false);
                DeviceInfo deviceInfo = new DeviceInfo();
                deviceInfo.Key = key;
                deviceInfo.BaseMode = _baseModel;
                // Example: nodes numbered 1, 2 and 5 give 6.
                deviceInfo.No = AutoId(Nodes);
                // TryAdd leaves an existing registry entry for the key untouched.
                Global.Info.DeviceList.TryAdd(key, deviceInfo);

                TreeNode node = new TreeNode
                {
                    DevName = "",
                    No = deviceInfo.No,
                    Key = key,
                    Version = proDev.DevVer.FirmwareVersion
                };
                node.Select_Event += Node_Select_Event;
                ConnInfoModel connInfo = Global.DevConn.GetConnInfoForKey(key);
                if (connInfo != null)
                {
                    node.ConnAddress = connInfo.Name;
                }
                // Nodes is changed on the UI dispatcher. Invoke waits for the add, so a later
                // broadcast for the same key finds the node.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Nodes.Add(node);
                });
                Global.Info.CurrentDevice = Global.Info.GetDeviceInfoForGuid(key);
            }

            // Sent on every broadcast, including repeats from devices already listed.
            DataFrame df = DataAnalysis.BuildFrame(_baseModel, FactoryName, CFunIndex.SendEgDevInf, false);
            Global.DevConn.SendFrameAdd(key, df);
        }

        /// <summary>
        /// 添加到设备选择区
        /// </summary>
        /// <param name="key"></param>
        /// <param name="devName"></param>
        /// <param name="baseModel"></param>
        private void AddDevice(string key, string devName, BaseMode baseModel)
        {
            // Unknown keys are ignored; any exception, such as one from the registry lookup, is
            // shown in a message box.
            try
            {
                TreeNode node = Nodes.FirstOrDefault(p => p.Key == key);
                if (node != null)
                {
                    node.DevName = devName;
                    var _device = Global.Info.GetDeviceInfoForGuid(key);
                    _device.DevName = devName;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 自动添加ID
        /// </summary>
        /// <param name="trees"></param>
        /// <returns></returns>
        public int AutoId(IList<TreeNode> trees)
        {
            // Returns the highest No plus one, so gaps are not refilled: after deleting 5 from 1,
            // 2, 5 the next is 3, but after deleting 2 it is 6. An empty list gives 1.
            if (trees.Count > 0)
            {
                int maxId = trees.Max(P => P.No);
                return maxId + 1;
            }
            else
            {
                return 1;
            }
        }

        public void Node_Select_Event(TreeNode obj)
        {
            // AllSelected is true only when every node is checked, which includes an empty list.
            // Setting it runs no callback, so the nodes are not re-checked.
            bool _all = true;
            foreach (var item in Nodes)
            {
                if (!item.IsSelected)
                {
                    _all = false;
                    break;
                }
            }
            AllSelected = _all;
        }
        private void Select_Action()
        {
            if (SelectNode != null)
            {
                Global.Info.CurrentDevice = Global.Info.GetDeviceInfoForGuid(SelectNode.Key);
            }
        }
        private void AllSelect_Action()
        {
            // Pushes the current AllSelected value onto every node.
            bool isSelect = AllSelected;
            foreach (var item in Nodes)
            {
                item.IsSelected = isSelect;
            }
        }
        #endregion
        #region 设备操作

        /// <summary>
        /// 扫描设备: the one scanner, whose search socket is bound again by each scan.
        /// </summary>
        private void OnClick()
        {

            // The scan runs on a task while the loading indicator shows; Broadcast hides it when
            // an unseen device appears.
            Task t = new Task(ScanHelper.Info.ViodScan);
            t.Start();
            _eventAggregator.GetEvent<LoadingEvent>().Publish(true);
        }

        /// <summary>
        /// 一键删除所有设备
        /// </summary>
        private void DelectAllDeviceClick()
        {
            try
            {
                // Order: view list, connections, device registry, network list, then CurrentDevice
                // set to null.
                Nodes.Clear();//清空所有设备
                Global.DevConn.RemoveALLConn();
                Global.Info.DeviceList.Clear();
                Global.Info.SysBaseInfo.DevNetList.Clear();
                Global.Info.CurrentDevice = null;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 单个删除设备
        /// </summary>
        /// <param name="tree"></param>
        private void DelectDevice(TreeNode tree)
        {
            // CurrentDevice is cleared only when it is the deleted device.
            Global.DevConn.RemoveConn(tree.Key);
            Global.Info.SysBaseInfo.DevNetListReMove(tree.Key);
            Global.Info.DeviceList.TryRemove(tree.Key,out DeviceInfo device);
            if (Global.Info.CurrentDevice != null && Global.Info.CurrentDevice.Key == tree.Key)
            {
                Global.Info.CurrentDevice = null;
            }
            Nodes.Remove(tree);
        }
        #endregion
        #region 事件监听

        private List<string> TooLEventHelper_GetSelectItemEvent()
        {
            // Returns the keys of checked nodes; if none are checked, it returns the highlighted
            // node's key, or an empty list when nothing is highlighted.
            List<string> keys = new List<string>();
            foreach (var item in Nodes)
            {
                if (item.IsSelected)
                    keys.Add(item.Key);
            }
            if (keys.Count == 0 && this.SelectNode != null)
            {
                keys.Add(this.SelectNode.Key);
            }
            return keys;
        }

        private void TooLEventHelper_DeviceProgressEvent(string key, float? Value)
        {
            // A null value is passed on to the node as is.
            TreeNode node = Nodes.FirstOrDefault(p => p.Key == key);
            if (node != null)
            {
                node.ProgressValue = Value;
            }
        }
        #endregion
    }
}
