/*
 * Drives a dialog that backs up, restores or firmware-upgrades a set of devices chosen in a
 * two-level group-and-device tree. OnDialogOpened registers each handed-in device in CSysMess and
 * builds the tree. The user ticks devices, and each command asks for a file and passes a
 * per-device task to RunOnSelected. RunOnSelected walks the ticked devices one at a time and
 * writes progress and outcome back onto each device row. Network devices go through the web calls
 * of the backup service and local ones through its parameter calls. The firmware upgrade needs a
 * file read by the select-file command first, and Cancel or Dispose signal a token that only the
 * upgrade receives.
 */
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Commom.Events;
using Mconsole.Commom.Interface;
using Mconsole.Commom.MVVM;
using Mconsole.Commom.Params;
using Calvonia.Modules.Models;
using Mconsole.Controls.MsgBox.Helper;
using Mconsole.Modules.Models.Helper;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Mconsole.Modules.ViewModels.Wins.Group
{
    /// <summary>
    /// Tree rows live in GroupNodes, and a device guid is the key that links a row back to the
    /// CSysMess records filled when the dialog opened.
    /// </summary>
    public class BatchBackupViewModel : WinViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        private readonly IDialogService _dialogService;
        private readonly IBackupDeviceParam _backupService;
        private readonly IFirmwareUpdate _firmwareUpdate;
        private readonly IContainerProvider _container;
        private readonly ICustomerVerify _verify;

        private string _guid;
        private string _operationType;
        private string _selectedFirmwarePath;
        private bool _IsEnable = true;
        /// <summary>
        /// Holds what ReadUpdateFile returned for the chosen file. OnBatchUpdate only checks it for
        /// null, so an upgrade does nothing until a file has been read.
        /// </summary>
        private object _binData;
        /// <summary>
        /// Created anew at the start of each upgrade run. Cancelling it reaches only the upgrade
        /// calls that were given its token.
        /// </summary>
        private CancellationTokenSource _cts;
        private ObservableCollection<GroupNode> _groupNodes = new ObservableCollection<GroupNode>();

        public string SelectedFirmwarePath
        {
            get { return _selectedFirmwarePath; }
            set { _selectedFirmwarePath = value; RaisePropertyChanged(); }
        }

        public bool IsEnable { get { return _IsEnable; } set { SetProperty(ref _IsEnable, value); } }                

        public BatchBackupViewModel(IEventAggregator eventAggregator,
            IDialogService dialogService,
            IRegionManager regionManager,
            IBackupDeviceParam backupDeviceParam,
            IFirmwareUpdate firmwareUpdate,
            IContainerProvider container ,
            ICustomerVerify verify
            )
        {
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            _regionManager = regionManager;
            _backupService = backupDeviceParam;
            _firmwareUpdate = firmwareUpdate;
            _container = container;
            _verify = verify;
            // All three async commands share CanExecuteMethod, which always answers true. During a
            // run, the busy state is IsEnable, which RunOnSelected turns off and back on.
            ExportBackupCommand = new AsyncCommand(OnExportBackup, CanExecuteMethod);
            ImportBackupCommand = new AsyncCommand(OnImportBackup, CanExecuteMethod);
            SelectFileCommand = new DelegateCommand(OnSelectFile);
            BatchUpdateCommand = new AsyncCommand(OnBatchUpdate, CanExecuteMethod);
        }

        // 导出命令
        public AsyncCommand ExportBackupCommand { get; private set; }
        // 导入命令
        public AsyncCommand ImportBackupCommand { get; private set; }
        
        // 选择文件命令
        public DelegateCommand SelectFileCommand { get; private set; }

        // 批量固件升级命令
        public AsyncCommand BatchUpdateCommand { get; private set; }

        private bool CanExecuteMethod()
        {
            return true;
        }
        /// <summary>
        /// 选择固件文件
        /// </summary>
        private void OnSelectFile()
        {
            string path = "";
            FileDialogHelper.OpenFileDialog(ref path, "bin文件(*.bin)|*.bin");
            // A null or empty path leaves the previous file and its read data unchanged.
            if (string.IsNullOrEmpty(path)) return;
            SelectedFirmwarePath = path;
            // The file is read right away so OnBatchUpdate can tell from _binData whether a file
            // is loaded. The path itself is what gets sent to the devices.
            GetUpdateFile(path);
        }
        public override void CancelClick(string Key)
        {
            // Signals any upgrade in progress before the base class handles the cancel. If no
            // upgrade has started yet, _cts is null and nothing is signalled.
            _cts?.Cancel();
            base.CancelClick(Key);
        }
        public override void Dispose()
        {
            // The token is signalled before the two services are disposed.
            _cts?.Cancel();
            _backupService?.Dispose();
            _firmwareUpdate?.Dispose();
            base.Dispose();
        }
        /// <summary>
        /// The chosen firmware goes to each ticked device in turn over its web address; each
        /// device's row shows its progress and result.
        /// </summary>
        private async Task OnBatchUpdate()
        {
            // Without a read file or an upgrade service the command returns at once, and no row
            // changes.
            if (_binData == null || _firmwareUpdate == null) return;
            _cts = new CancellationTokenSource();
            await RunOnSelected(async (guid, node) =>
            {
                DevRelatedInfo rel = CSysMess.GetDevRelatedInfoForGUID(guid);
                // Percent reports go to the row's message, so 42 shows as "42%". RunOnSelected
                // overwrites this with the result message when the device finishes.
                IProgress<int> progress = new Progress<int>(p => node.OperationMessage = p + "%");
                return await _firmwareUpdate.UpDate_Web(SelectedFirmwarePath, "Resource", $"http://{rel?.Ip}", progress, _cts.Token);
            });
        }
        /// <summary>
        /// Each ticked device is written to its own file in the chosen folder, a network device
        /// through its web backup, a local one through the local backup.
        /// </summary>
        private async Task OnExportBackup()
        {
            string path = "";
            FileDialogHelper.SaveFileDialog(ref path, "bak文件(*.bak)|*.bak");
            if (string.IsNullOrEmpty(path)) return;
            // Only the chosen file's folder is kept; each device gets its own generated file name
            // there.
            string folder = Path.GetDirectoryName(path);
            await RunOnSelected((guid, node) =>
            {
                string file = GenerateUniqueFileName(folder, node.Name.Split(' ').Last());
                return IsWebDevice(guid) ? ExportWebBackup(guid, file) : ExportLocalBackup(guid, file);
            });
        }

        /// <summary>
        /// A device whose record is missing counts as local, because the null comparison is false.
        /// </summary>
        private static bool IsWebDevice(string guid) => CSysMess.GetDevRelatedInfoForGUID(guid)?.DevType == Enum_Device_Type.WEB;

        /// <summary>
        /// Runs the work on each ticked device one after another, the buttons off meanwhile.
        /// </summary>
        private async Task RunOnSelected(Func<string, GroupNode, Task<IResult>> work)
        {
            // Devices run strictly one after another: each await finishes before the next guid is
            // taken.
            IsEnable = false;
            try
            {
                foreach (string guid in GetSelectedDevices(GroupNodes))
                {
                    GroupNode node = FindDeviceNode(GroupNodes, guid);
                    node.IsLoading = true;
                    // A null status means running, so the row shows that state while the work is
                    // awaited.
                    node.OperationStatus = GetStatus(null);
                    IResult result = await work(guid, node);
                    // A null result counts as failure and leaves the message empty.
                    node.OperationStatus = GetStatus(result?.Success ?? false);
                    node.OperationMessage = result?.Message;
                    node.IsLoading = false;
                }
            }
            finally
            {
                // If the work throws, the loop stops at that device, but finally still turns
                // IsEnable back on.
                IsEnable = true;
            }
        }

        /// <summary>
        /// 生成唯一文件名，避免重复
        /// </summary>
        private string GenerateUniqueFileName(string folderPath, string deviceName)
        {
            string baseFileName = $"{deviceName}_backup";
            string extension = ".bak"; // 假设备份文件的扩展名是 .bak
            string filePath = Path.Combine(folderPath, $"{baseFileName}{extension}");

            int counter = 1;
            // Numbering starts at 1 and climbs until a free name is found. With Amp_backup.bak and
            // Amp_backup_1.bak present, the result is Amp_backup_2.bak.
            while (File.Exists(filePath))
            {
                // 如果文件已存在，追加数字
                filePath = Path.Combine(folderPath, $"{baseFileName}_{counter}{extension}");
                counter++;
            }

            return filePath;
        }
        /// <summary>One backup file is restored into every ticked device.</summary>
        private async Task OnImportBackup()
        {
            string path = "";
            FileDialogHelper.OpenFileDialog(ref path, "bak文件(*.bak)|*.bak");
            if (string.IsNullOrEmpty(path)) return;
            // The same file path is handed to every ticked device, and each device is routed by
            // its own type.
            await RunOnSelected((guid, node) => IsWebDevice(guid) ? ImportWebBackup(guid, path) : ImportLocalBackup(guid, path));
        }
        /// <summary>Running (null), done (true) or failed (false).</summary>
        public string GetStatus(bool? state)
        {
            // Returns the running, success or failure text that RunOnSelected stores in a row's
            // OperationStatus.
            return state == null ? "进行中" : state.Value ? "成功" : "失败";
        }
        /// <summary>
        /// 导出网络设备备份
        /// </summary>
        private async Task<IResult> ExportWebBackup(string deviceGuid, string path)
        {
            // The block list comes from AMPBackupWork.BlockNames and is copied into a new list for
            // each call.
            return await _backupService.ExportWeb(deviceGuid, path, AMPBackupWork.BlockNames.ToList());
        }

        /// <summary>
        /// 导入网络设备备份
        /// </summary>
        private async Task<IResult> ImportWebBackup(string deviceGuid, string path)
        {
            return await _backupService.ImportWeb(deviceGuid, path);
        }
        /// <summary>
        /// 导出本地设备备份
        /// </summary>
        private async Task<IResult> ExportLocalBackup(string deviceGuid, string path)
        {
            // A local device is addressed by putting its guid in SerialPort, with Title and Path
            // completing the request.
            var backupParams = new RelayParameters
            {

                Title = "BACKUP",
                Path = path,
                SerialPort = deviceGuid
            };
            var result = await _backupService.ExportBackupParams(backupParams);
            // 导出成功或者失败统一返回
            if (result.Code == ResultCode.Success)
            {
                // Only the code is normalised to Success or OperationFailed; the service message
                // is passed on as it is.
                return new OResult(ResultCode.Success, $"{result.Message}");
            }
            else
            {
                return new OResult(ResultCode.OperationFailed, $"{result.Message}");
            }
        }

        private async Task<IResult> ImportLocalBackup(string deviceGuid, string path)
        {
            var backupParams = new RelayParameters
            {
                Title = "BACKUP",
                Path = path,
                SerialPort = deviceGuid
            };
            var result = await _backupService.ImportBackupParams(backupParams);
            // Same mapping as the export: any code other than Success becomes OperationFailed, and
            // the message is kept.
            if (result.Code == ResultCode.Success)
            {
                return new OResult(ResultCode.Success, $"{result.Message}");
            }
            else
            {
                return new OResult(ResultCode.OperationFailed, $"{result.Message}");
            }
        }

        public void GetUpdateFile(string path)
        {
            // The product id given out by ReadUpdateFile is dropped. A null service leaves
            // _binData null, so the upgrade command returns early.
            _binData = _firmwareUpdate?.ReadUpdateFile(path, out uint proid);
        }
        /// <summary>
        /// Group rows are always walked into, whatever their own tick state. A device counts only
        /// when its IsChecked is exactly true.
        /// </summary>
        private List<string> GetSelectedDevices(ObservableCollection<BatchBackupViewModel.GroupNode> nodes)
        {
            var selectedDevices = new List<string>();

            foreach (var node in nodes)
            {
                if (node.IsDevice)
                {
                    // 只收集已选中的设备
                    if (node.IsChecked == true)
                    {
                        selectedDevices.Add(node.DeviceGuid);
                    }
                }
                else
                {
                    selectedDevices.AddRange(GetSelectedDevices(node.Children));
                }
            }

            return selectedDevices;
        }

        // 查找设备节点
        private GroupNode FindDeviceNode(ObservableCollection<BatchBackupViewModel.GroupNode> nodes, string deviceGuid)
        {
            // Depth-first search that returns the first device row with the guid, or null when
            // none matches.
            foreach (var node in nodes)
            {
                if (node.IsDevice && node.DeviceGuid == deviceGuid)
                    return node;

                if (node.Children.Count > 0)
                {
                    var foundNode = FindDeviceNode(node.Children, deviceGuid);
                    if (foundNode != null)
                        return foundNode;
                }
            }
            return null;
        }
        /// <summary>
        /// Tree row used for both groups and devices, told apart by IsDevice. The loading, status
        /// and message fields are filled only on device rows, by RunOnSelected.
        /// </summary>
        public class GroupNode : BindableBase
        {
            public string Name { get; set; }

            private bool _isExpanded;
            public bool IsExpanded
            {
                get => _isExpanded;
                set => SetProperty(ref _isExpanded, value);
            }

            private bool? _isChecked;
            public bool? IsChecked
            {
                get => _isChecked;
                set => SetProperty(ref _isChecked, value);
            }

            public bool IsDevice { get; set; }
            public string DeviceGuid { get; set; }
            public ObservableCollection<GroupNode> Children { get; set; } = new ObservableCollection<GroupNode>();
            private bool _isLoading;
            public bool IsLoading
            {
                get => _isLoading;
                set => SetProperty(ref _isLoading, value);
            }
            private string _operationStatus;
            public string OperationStatus
            {
                get => _operationStatus;
                set => SetProperty(ref _operationStatus, value);
            }
            private string _operationMessage;
            public string OperationMessage
            {
                get => _operationMessage;
                set => SetProperty(ref _operationMessage, value);
            }

            public GroupNode()
            {
                // Subscribing here lets each child added later report its tick changes to this
                // row.
                Children.CollectionChanged += Children_CollectionChanged;
            }

            private void Children_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                // Added children are hooked and removed ones unhooked, so a removed row no longer
                // changes this parent's state.
                if (e.NewItems != null)
                {
                    foreach (GroupNode child in e.NewItems)
                    {
                        child.PropertyChanged += Child_PropertyChanged;
                    }
                }

                if (e.OldItems != null)
                {
                    foreach (GroupNode child in e.OldItems)
                    {
                        child.PropertyChanged -= Child_PropertyChanged;
                    }
                }
            }

            private void Child_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Only tick changes matter; status, message and loading updates on children are
                // ignored.
                if (e.PropertyName == nameof(IsChecked))
                {
                    UpdateParentCheckState();
                }
            }

            private void UpdateParentCheckState()
            {
                // 检查所有子节点的选中状态
                bool? newState;

                // All children ticked gives true, any ticked or partial child gives null, and
                // otherwise the result is false. For example, children false, true, false make the
                // group null.
                if (Children.All(child => child.IsChecked == true))
                {
                    newState = true;
                }
                else if (Children.Any(child => child.IsChecked == true || child.IsChecked == null))
                {
                    newState = null;
                }
                else
                {
                    newState = false;
                }

                // 只有状态不同时才更新，避免无意义的触发
                if (_isChecked != newState)
                {
                    // Setting IsChecked raises PropertyChanged, which lets a parent of this row
                    // recompute in turn.
                    IsChecked = newState;
                }
            }


        }

        /// <summary>
        /// Replacing the collection raises a change notice, while BuildGroupNodes clears and
        /// refills the existing collection instead.
        /// </summary>
        public ObservableCollection<GroupNode> GroupNodes
        {
            get => _groupNodes;
            set => SetProperty(ref _groupNodes, value);
        }

        /// <summary>
        /// The "group" parameter hands in the device menu's rows, as for the group screen; each row
        /// with a device becomes a device of its group. Each device is kept under its guid as the
        /// home screen keeps an opened one (its record and message from the row), so the backup
        /// and upgrade find a device that was never opened.
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            base.OnDialogOpened(parameters);
            // Keyed by guid, so a guid repeated among the rows keeps only its last row.
            Dictionary<string, GroupModel> groups = new Dictionary<string, GroupModel>();
            if (parameters.ContainsKey("group"))
                foreach (DeviceMenuModel row in parameters.GetValue<IEnumerable<DeviceMenuModel>>("group").Where(p => p.DevMess != null && p.DevRelated != null))
                {
                    // A record without a guid takes the row's Guid and keeps it, so the stored
                    // record and the key agree.
                    string guid = row.DevRelated.guid ?? (row.DevRelated.guid = row.Guid);
                    CSysMess.GuidAndDevRel[guid] = row.DevRelated;
                    CSysMess.GuidAndMess[guid] = row.DevMess;
                    groups[guid] = new GroupModel { DeviceName = row.DevMess.DevName, GroupInfo = row.DevMess.GroupInfo, IpAddress = row.IP };
                }
            // Runs even without a "group" parameter, which then leaves an empty tree.
            BuildGroupNodes(groups);
        }

        /// <summary>
        /// 构建分组-设备的两级结构
        /// </summary>
        private void BuildGroupNodes(Dictionary<string, GroupModel> groups)
        {
            // Clearing first makes a repeated open rebuild the tree instead of appending to it.
            GroupNodes.Clear();
            // Devices with no GroupInfo all fall into group number 0. Each group takes its name
            // from its first device's GroupInfo, or an empty name.
            foreach (IGrouping<byte, KeyValuePair<string, GroupModel>> group in groups.GroupBy(p => p.Value.GroupInfo?.GroupNo ?? 0))
            {
                GroupNode node = new GroupNode { Name = group.First().Value.GroupInfo?.NameText ?? "", IsExpanded = true, IsChecked = false };
                // Numbering restarts in every group, and ++index gives the first device 1.
                int index = 0;
                foreach (KeyValuePair<string, GroupModel> device in group)
                    node.Children.Add(new GroupNode { IsDevice = true, DeviceGuid = device.Key, IsChecked = false, Name = GenerateDeviceDisplayName(++index, device.Value, device.Key) });
                GroupNodes.Add(node);
            }
        }

        /// <summary>"1 192.168.1.20 Amp", the device's place, address and name.</summary>
        private string GenerateDeviceDisplayName(int index, GroupModel model, string deviceGuid)
        {
            string name = model.DeviceName?.NameText;
            return $"{index} {model.IpAddress} {(string.IsNullOrEmpty(name) ? deviceGuid : name)}";
        }
    }
}
