/*
 * Holds the upgrade tool's device tree and keeps it in step with device reports and upgrade
 * progress. The constructor answers ToolEventHelper's selection query. When loading_event sees
 * ModulController report Inited, it enables the start command, applies the saved connection type
 * and subscribes Broadcast to StartWorkEvent. Broadcast routes each reported device to AddDevice
 * through the root whose label matches the key, and AddDevice builds or refreshes a root with one
 * child per firmware file. StartToolThread and StopToolThread attach and detach the message and
 * progress handlers, which find children by their "model descrip" text. OnClick clears the
 * statuses and sends the tree to ToolEventHelper as StartWork.
 */
using AppHelper.ConfigHelper;
using AppHelper.LogHelper;
using DevOperate.MessageBox;
using PeltaNix;
using TeltaRex;
using TeltaRexTool.Tool;
using Mconsole.Commom.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using ToolModule.Enums;
using ToolModule.Events;
using ToolModule.Models;
using ToolModule.Services;

namespace ToolModule.ViewModels
{
    public class DeviceMenuViewModel : BindableBase, IDisposable
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Disabled by loading_event once the controller reports Inited, and closed in Dispose.
        /// </summary>
        private System.Timers.Timer _loadingTimer;

        public DeviceMenuViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Stays attached for the object's lifetime and is removed in Dispose; the handler
            // returns the keys of the checked nodes.
            ToolEventHelper.GetSelectItemEvent += TooLEventHelper_GetSelectItemEvent;
        }

        /// <summary>
        /// 释放所有资源
        /// </summary>
        public void Dispose()
        {
            // All steps share one try with an empty catch, so an exception in one step skips the
            // steps after it and is not reported.
            try
            {
                ToolEventHelper.GetSelectItemEvent -= TooLEventHelper_GetSelectItemEvent;
                _eventAggregator.GetEvent<StartWorkEvent>().Unsubscribe(Broadcast);
                _loadingTimer.Enabled = false;
                _loadingTimer.Close();


            }
            catch (Exception) { }
        }

        /// <summary>
        /// Must be paired with StopToolThread; calling it twice attaches each handler twice, so
        /// every message and progress update is applied twice.
        /// </summary>
        public void StartToolThread()
        {
            ToolEventHelper.AddMessageEvent += TooLEventHelper_AddMessageEvent;
            ToolEventHelper.DeviceProgressEvent += TooLEventHelper_DeviceProgressEvent;
        }

        public void StopToolThread()
        {
            ToolEventHelper.AddMessageEvent -= TooLEventHelper_AddMessageEvent;
            ToolEventHelper.DeviceProgressEvent -= TooLEventHelper_DeviceProgressEvent;
        }

        #region 指令绑定
        /// <summary>
        /// Null until ConnSettingVisible becomes true; each true assignment creates a new command
        /// bound to OnClick.
        /// </summary>
        public DelegateCommand ClickCommand { get; private set; }
        public DelegateCommand DelectAllDeviceCommand { get; private set; }
        /// <summary>
        /// Created on first read and reused afterwards; removes the node passed as the command
        /// parameter.
        /// </summary>
        public DelegateCommand<TreeNode> DelectDeviceCommand => _delectDeviceCommand ?? (_delectDeviceCommand = new DelegateCommand<TreeNode>(DelectDevice));

        /// <summary>
        /// 设备树 全选
        /// </summary>
        public DelegateCommand AllSelectedCommand
        {
            get
            {
                return _allSeletcedCommand ?? (_allSeletcedCommand = new DelegateCommand(AllSelect_Action));
            }
        }

        /// <summary>
        /// Root nodes, one per reported device; the handlers below check it for null before use.
        /// </summary>
        public ObservableCollection<TreeNode> Nodes
        {
            get { return _nodes; }
            set { SetProperty(ref _nodes, value); }
        }

        public TreeNode SelectNode
        {
            get { return selectNode; }
            set { SetProperty(ref selectNode, value); }
        }

        /// <summary>
        /// 是否 选中设备树中的设备
        /// </summary>
        public bool AllSelected
        {
            get { return _allSelected; }
            set { SetProperty(ref _allSelected, value); }
        }

        public bool ConnSettingVisible
        {
            get { return _connSettingVisible; }
            set {
                SetProperty(ref _connSettingVisible, value);
                if (value)
                    ClickCommand = new DelegateCommand(OnClick);
            }
        }
        #endregion

        #region 加载Timer
        private void loading_event(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Inited is cleared first, so later ticks skip this block until the controller sets
            // the flag again.
            if (ModulController.Instance.Inited) {
                ModulController.Instance.Inited = false;
                ConnSettingVisible = true;
                ConnSettingInfo _settingInfo = Config.GetConfigModel<ConnSettingInfo>("ConnSettingConfig");
                // The saved connection type reaches the controller's link before StartWorkEvent is
                // subscribed.
                ModulController.Instance.ConnClim.connType = _settingInfo.ConnType;
                _loadingTimer.Enabled = false;
                // Broadcast runs on the thread that publishes StartWorkEvent; Dispose unsubscribes
                // it.
                _eventAggregator.GetEvent<StartWorkEvent>().Subscribe(Broadcast, ThreadOption.PublisherThread, true);
            }
        }
        #endregion

        #region 核心逻辑

        /// <summary>
        /// 控制遍历的核心逻辑
        /// </summary>
        /// <param name="key"></param>
        /// <param name="baseObj"></param>
        /// <param name="devInfo"></param>
        private void Broadcast(string key, object baseObj, object devInfo)
        {
            // Limits the type-mismatch notice to once per call.
            var bt = true;
            // Iterates a copy because AddDevice can add to Nodes during the loop, which would
            // break enumeration of the live collection.
            foreach (var item in Nodes.ToList())
            {
                // Labels are compared with spaces removed and upper-cased, so "BA 400" matches the
                // BA400 case; in that group the key must match the same form, while the other
                // cases compare the key with the label upper-cased only.
                switch (item.Label.Replace(" ", "").ToUpper())
                {
                    // BA400
                    case "BA004":
                    case "BA100":
                    case "BA200":
                    case "BA400":
                        if (key == item.Label.Replace(" ", "").ToUpper() && item.IsEnabled)
                        {
                            // AddDevice runs once per existing child of the matching root, so a
                            // root with no children gets nothing; because AddDevice replaces
                            // Family each time, two children give the same result as one call.
                            foreach (var itembase in item.Nodes)
                            {
                                // For the BA group the payload is first converted by
                                // ReturnBaseModel using the link's ipinfo; the other cases cast
                                // the payload directly.
                                AddDevice(key, item.Label, (DevOperate.BaseMode)ModulController.Instance.ReturnBaseModel(baseObj, key, ModulController.Instance.ConnClim.ipinfo));
                            }
                        }
                        break;
                    case "HIERSONIX":
                        if (key == item.Label.ToUpper() && item.IsEnabled)
                        {
                            foreach (var itembase in item.Nodes)
                            {
                                AddDevice(key, item.Label, (HIERSONIX)baseObj);
                            }
                        }
                        break;
                    case "ACTV":
                        if (key == item.Label.ToUpper() && item.IsEnabled)
                        {
                            foreach (var itembase in item.Nodes)
                            {
                                AddDevice(key, item.Label, (ACTV)baseObj);
                            }
                        }
                        break;
                    case "DC8":
                        if (key == item.Label.ToUpper() && item.IsEnabled)
                        {
                            foreach (var itembase in item.Nodes)
                            {
                                AddDevice(key, item.Label, (DC8)baseObj);
                            }
                        }
                        break;
                    case "SC8":
                        if (key == item.Label.ToUpper() && item.IsEnabled)
                        {
                            foreach (var itembase in item.Nodes)
                            {
                                AddDevice(key, item.Label, (SC8)baseObj);
                            }
                        }
                        break;
                    default:
                        // Only a root with no children triggers the notice, and only the first
                        // such root in a call.
                        if (item.Nodes.Count == 0 && bt)
                        {
                            ServiceManager.Instance.ShowInfoAsync("设备类型不符 " + key);
                            bt = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 核心逻辑  添加设备
        /// </summary>
        /// <param name="key"></param>
        /// <param name="devName"></param>
        /// <param name="baseModel"></param>
        private void AddDevice(string key, string devName, DevOperate.BaseMode baseModel)
        {

            //读取id
            JObject jobject;
            // model and descrip stay empty unless the payload JSON has both fields non-empty.
            string model = "";
            string descrip = "";
            try
            {
                // Expects baseModel.obj to produce JSON with jobject.data as an array; any parse
                // or lookup failure is swallowed, leaving key as passed in and model and descrip
                // empty.
                jobject = JObject.Parse(baseModel.obj.ToString());
                var data = jobject["jobject"]["data"];
                // key becomes the first entry's upgradeFileKind, so the node is looked up and
                // keyed by that value from here on.
                key = data[0]["upgradeFileKind"].ToString();
                var factoryName = data[0]["factoryName"].ToString();

                // A non-empty factoryName returns without changing the tree; the mismatch notice
                // appears only when the new key is longer than five characters.
                if (factoryName != "")
                {
                    if (key.Length > 5)
                        ServiceManager.Instance.ShowInfoAsync(key + "设备类型se与固件文件类型fw不符");
                    return;
                }

                if (data[0]["moduleModel"].ToString() != "" && data[0]["descrip"].ToString() != "")
                {
                    model = data[0]["moduleModel"].ToString();
                    descrip = data[0]["descrip"].ToString();
                }
            }
            catch (Exception) { }

            // Looks for an existing root whose Label equals key; if none is found, a new root is
            // built here and appended at the end.
            var ts = Nodes.FirstOrDefault(t => t.Label == key);
            if (ts == null)
            {
                // Id is characters 3 to 5 of a five-character key (for example, "XX123" gives 123)
                // and -1 for any other length; int.Parse throws if those characters are not
                // digits.
                ts = new TreeNode
                {
                    Id = key.Length == 5 ? int.Parse(key.Substring(2, 3)) : -1,
                    Key = key,
                    Label = devName,
                    IsToggle = true,
                    IsEnabled = true,
                    Tag = baseModel.obj,
                    Model = model,
                    Descrip = descrip
                };
            }

            ts.Status = baseModel.ip + "(已连接)";
            if (baseModel.ip == "0.0.0.0")
                ts.Status = baseModel.usbStatus + "(已连接)";
            // Family is replaced, so a repeated report rebuilds the children rather than appending
            // duplicates.
            ts.Family = new ObservableCollection<TreeNode>();


            foreach (var item in baseModel.fileInfo)
            {
                // A non-empty factoryName on the BM8A00 object returns before Nodes.Add, so a new
                // root is not added to the tree.
                if ((baseModel.obj as DevOperate.BM8A00).factoryName != "")
                {
                    if (key.Length > 5)
                        ServiceManager.Instance.ShowInfoAsync(key + "设备类型se与固件文件类型fw不符");
                    return;
                }

                // Each firmware file becomes a checked child; its "model descrip" label is the
                // text the progress and message handlers match against.
                ts.Family.Add(new TreeNode
                {
                    Key = item.upgradeFileKind,
                    Label = item.moduleModel + " " + item.descrip,
                    IsToggle = true,
                    IsEnabled = true,
                    IsChecked = true,
                    Family = new ObservableCollection<TreeNode>(),
                    Status = "版本号" + item.firmwareVersion,
                    Model = item.moduleModel,
                    Descrip = item.descrip
                });
            }

            // A new root is appended here; an existing root was updated in place.
            if (!Nodes.Contains(ts))
                Nodes.Add(ts);
        }

        /// <summary>
        /// 设备树发起的对Nodes数据排序
        /// </summary>
        public int AutoId(IList<TreeNode> trees)
        {
            // Each level restarts at 1, and the parent's count continues from the last child
            // number. For example, roots A (children A1, A2) and B get A=1, A1=1, A2=2, B=3.
            var appointNodeId = 0;
            if (trees.Any())
            {
                foreach (var item in trees)
                {
                    item.SortID = ++appointNodeId;
                    if (item.Family != null && item.Family.Count > 0)
                    {// 递归每个节点的下级节点
                        appointNodeId = AutoId(item.Family);
                    }
                }
            }
            return appointNodeId;
        }
        #endregion

        #region 树事件

        /// <summary>
        /// 设备树点击事件
        /// </summary>
        /// <param name="obj"></param>
        public void Node_Select_Event(TreeNode obj)
        {
            // Only a node whose Label is exactly BA400 opens the question dialog, which shows the
            // node serialised as JSON; the returned task is discarded.
            if (obj.Label == "BA400")
                {
                    _ = ContainerLocator.Container.Resolve<IDialogHostService>().Question("提示：", JsonConvert.SerializeObject(obj));
                }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void Select_Action()
        {
            // Runs the node's own Select_Action on SelectNode, or on the first root when nothing
            // is selected, then renumbers the whole tree.
            if (Nodes == null) return;
            if (!Nodes.Any()) return;

            object node = SelectNode ?? Nodes[0];
            if (node == null) return;

            var treeNode = (TreeNode)node;
            _ = treeNode.Select_Action(treeNode);

            this.AutoId(Nodes);
        }

        /// <summary>
        /// 全选/取消所选
        /// </summary>
        private void AllSelect_Action()
        {
            // Copies AllSelected to each root's IsChecked; children are not touched here.
            if (Nodes == null) return;
            if (!Nodes.Any()) return;

            foreach (var item in Nodes)
            {
                item.IsChecked = AllSelected;
            }

        }

        /// <summary>
        /// 点击Button执行操作
        /// </summary>
        private void OnClick()
        {
            // With no devices this only shows a notice; otherwise the statuses are cleared so new
            // results replace old ones, and the whole root collection is sent as the StartWork
            // data.
            if (Nodes == null || Nodes.Count == 0)
            {
                ServiceManager.Instance.ShowInfoAsync("无设备连接");
                return;
            }

            foreach (var item in Nodes)
            {
                item.Status = "";
            }

            ToolEventHelper.Execute(new MessageArgs
            {
                Handle = TreeEventKey.StartWork,
                Data = Nodes
            });
        }

        /// <summary>
        /// 删除所有设备
        /// </summary>
        private void DelectAllDeviceClick()
        {
            Nodes.Clear();
        }

        /// <summary>
        /// 删除设备树某节点
        /// </summary>
        /// <param name="tree"></param>
        private void DelectDevice(TreeNode tree)
        {
            Nodes.Remove(tree);
        }
        #endregion

        #region 添加/编辑显示/获取ConutCommand
        private DelegateCommand _allSeletcedCommand;
        private ObservableCollection<TreeNode> _nodes;
        private TreeNode selectNode;
        private bool _allSelected;
        private bool _connSettingVisible;
        private DelegateCommand<TreeNode> _delectDeviceCommand;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] FactoryName;
        private int _index;

        /// <summary>
        /// 操作
        /// </summary>
        /// <returns></returns>
        private List<string> TooLEventHelper_GetSelectItemEvent()
        {
            // A checked root contributes only its own Key, and an unchecked root contributes the
            // Keys of its checked children; for example, an unchecked root whose child k1 is
            // checked and k2 is not gives [k1].
            var result = new List<string>();
            if (Nodes == null) return result;
            if (Nodes == null || Nodes.Count == 0) return result;
            foreach (var node in Nodes)
            {
                if (node.IsChecked)
                {
                    result.Add(node.Key);
                }
                else if (node.Family != null)
                {
                    foreach (var item in node.Family)
                    {
                        if (item.IsChecked)
                        {
                            result.Add(item.Key);
                        }
                    }
                }
            }
            return result;
        }

        private void TooLEventHelper_DeviceProgressEvent(string key, float? Value)
        {
            if (Nodes == null) return;
            if (Nodes == null || Nodes.Count == 0) return;

            foreach (var node in Nodes)
            {
                // A root without Family gets an empty collection, so it can be iterated now and in
                // later calls.
                var a = node.Family ?? new ObservableCollection<TreeNode>();
                node.Family = a;

                foreach (var item in a)
                {
                    if (key == item.Model + " " + item.Descrip)
                    {
                        // The text is cut to five characters before " %", so 12.34567 becomes
                        // "12.34 %"; a null Value gives an empty string and shows " %".
                        var valueText = Value.ToString();
                        item.Progress = (valueText.Length > 5 ? valueText.Substring(0, 5) : valueText) + " %";
                    }
                }
            }
        }

        private void TooLEventHelper_AddMessageEvent(string key, string msg)
        {
            if (Nodes == null) return;
            if (Nodes == null || Nodes.Count == 0) return;

            foreach (var node in Nodes)
            {
                var a = node.Family ?? new ObservableCollection<TreeNode>();
                node.Family = a;

                foreach (var item in a)
                {
                    if (key == item.Model + " " + item.Descrip)
                    {
                        // The upload-finished message is shown as the in-progress text; every
                        // other message is shown as received.
                        if (msg == "上传完成")
                        {
                            item.Progress = "上传中";
                        }
                        else
                        {
                            item.Progress = msg;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
