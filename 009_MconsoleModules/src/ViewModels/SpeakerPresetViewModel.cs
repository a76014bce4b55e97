using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Commom.Interface;
using Mconsole.Commom.MVVM;
using Mconsole.Models.Browser;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule;
using Mconsole.Modules.Models.Win;
using Mconsole.Modules.Views;
using Mconsole.RBAC;
using Mconsole.User;
using Microsoft.Win32;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using static Mconsole.Modules.Models.FunctionModule.FunctionChildModule.SpeakerPreset;

namespace Mconsole.Modules.ViewModels
{
    public class SpeakerPresetViewModel : WinViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly IEventAggregator _eventAggregator;
        private IAMPOperate _AMPOperate;
        private readonly ICustomerVerify _verify;
        public SpeakerPresetViewModel(IDialogService dialogService, IEventAggregator eventAggregator, IAMPOperate aMPOperate, ICustomerVerify verify) : base(aMPOperate, verify)
        {
            _dialogService = dialogService;
            _eventAggregator = eventAggregator;
            _AMPOperate = aMPOperate;
            _verify = verify;
            _folderHistory = new Stack<string>();
        }

        private ObservableCollection<SpeakerPreset_ChannelState> _channelStatus;
        public ObservableCollection<SpeakerPreset_ChannelState> ChannelStatus
        {
            get { return _channelStatus; }
            set { _channelStatus = value; }
        }
        private ObservableCollection<SpeakerPresetList> _speakerPresetList;
        public ObservableCollection<SpeakerPresetList> SpeakerPresetList
        {
            get { return _speakerPresetList; }
            set { _speakerPresetList = value; }
        }
        private ObservableCollection<DirectoryItem> _winFileList;
        public ObservableCollection<DirectoryItem> WinFileList
        {
            get { return _winFileList; }
            set { _winFileList = value; }
        }
        private ObservableCollection<SpeakerPreset_ChannelState> _selectedItems;
        public ObservableCollection<SpeakerPreset_ChannelState> SelectedItems
        {
            get { return _selectedItems; }
            set { _selectedItems = value; }
        }
        private DirectoryItem _winselectedItem;
        public DirectoryItem WinSelectedItem
        {
            get { return _winselectedItem; }
            set { _winselectedItem = value; }
        }
        private SpeakerPresetList _treeViewSelectedItem;
        public SpeakerPresetList TreeViewSelectedItem
        {
            get { return _treeViewSelectedItem; }
            set { _treeViewSelectedItem = value; }
        }

        private DelegateCommand _createSpkPreset;
        public DelegateCommand CreateSpkPreset =>
            _createSpkPreset ?? (_createSpkPreset = new DelegateCommand(ExecuteCreateSpkPreset));
        private DelegateCommand<string> _importSpkPreset;
        public DelegateCommand<string> ImportSpkPreset =>
            _importSpkPreset ?? (_importSpkPreset = new DelegateCommand<string>(ExecuteImportSpkPreset));

        private DelegateCommand _deleteSpkPreset;
        public DelegateCommand DeleteSpkPreset =>
            _deleteSpkPreset ?? (_deleteSpkPreset = new DelegateCommand(ExecuteDeleteSpkPreset));

        private DelegateCommand<object> _deleteWinSpkPreset;
        public DelegateCommand<object> DeleteWinSpkPreset =>
            _deleteWinSpkPreset ?? (_deleteWinSpkPreset = new DelegateCommand<object>(ExecuteDeleteWinSpkPreset));

        private DelegateCommand _updateSpkPreset;
        public DelegateCommand UpdateSpkPreset =>
            _updateSpkPreset ?? (_updateSpkPreset = new DelegateCommand(ExecuteUpdateSpkPreset));
        private AsyncCommand<string> _resetToDefault;
        public AsyncCommand<string> ResetToDefault =>
            _resetToDefault ?? (_resetToDefault = new AsyncCommand<string>(ExecuteResetToDefault));

        private DelegateCommand _openSpkPreset;
        public DelegateCommand OpenSpkPreset =>
            _openSpkPreset ?? (_openSpkPreset = new DelegateCommand(ExecuteOpenSpkPreset));

        public event Action<int> ScrllToEnd_Event;
        private void ScrllToEnd_Event_Invoke(int index)
        {
            ScrllToEnd_Event?.Invoke(index);
        }

        string _currentFolderPath;
        public string CurrentFolderPath
        {
            get { return _currentFolderPath; }
            set { _currentFolderPath = value; }
        }

        private DelegateCommand<Models.FunctionModule.FunctionChildModule.SpeakerPreset.DirectoryItem> _clickListBoxFile;
        public DelegateCommand<Models.FunctionModule.FunctionChildModule.SpeakerPreset.DirectoryItem> ClickListBoxFile =>
           _clickListBoxFile ?? (_clickListBoxFile = new DelegateCommand<Models.FunctionModule.FunctionChildModule.SpeakerPreset.DirectoryItem>(ExecuteClickListBoxFile));

        private Stack<string> _folderHistory;
        string _currentPathDisplay;
        public string CurrentPathDisplay
        {
            get { return _currentPathDisplay; }
            set { _currentPathDisplay = value; }
        }
        private DelegateCommand _backCommand;
        public DelegateCommand BackCommand =>
            _backCommand ?? (_backCommand = new DelegateCommand(ExecuteBackCommand));


        private AsyncCommand _importSpkToDev;
        public AsyncCommand ImportSpkToDev =>
            _importSpkToDev ?? (_importSpkToDev = new AsyncCommand(ExecuteImportSpkToDev_Action));

        private AsyncCommand _exportSpkToWin;
        public AsyncCommand ExportSpkToWin =>
            _exportSpkToWin ?? (_exportSpkToWin = new AsyncCommand(ExecuteExportSpkToWin));

        private AsyncCommand<string> _functionCommand;
        public AsyncCommand<string> FunctionCommand =>
            _functionCommand ?? (_functionCommand = new AsyncCommand<string>(Function_Action));
        bool _menuIsOpen = true;
        public bool MenuIsOpen
        {
            get { return _menuIsOpen; }
            set { _menuIsOpen = value; }
        }
        string _devPresetNum;
        public string DevPresetNum
        {
            get { return _devPresetNum; }
            set { _devPresetNum = value; }
        }
        string _pcPresetNum;
        public string PCPresetNum
        {
            get { return _pcPresetNum; }
            set { _pcPresetNum = value; }
        }
        private bool _isExpandDevChannel = true;
        public bool IsExpandDevChannel
        {
            get { return _isExpandDevChannel; }
            set { _isExpandDevChannel = value; }
        }
        private DelegateCommand<object> _UpdateFileNameCommand;
        public DelegateCommand<object> UpdateFileNameCommand =>
            _UpdateFileNameCommand ?? (_UpdateFileNameCommand = new DelegateCommand<object>(FileNameUpdate));
        Type[] _types;
        public override async void OnDialogOpened(IDialogParameters parameters)
        {
            // This holds the type of Type.Missing.
            _types = new Type[1] { Type.Missing.GetType() };
            // The level control panel is not a speaker channel, so it is left out here and in
            // every channel loop below.
            _ChannelState = _AMPOperate.GetAmpChanel().Where(x => x.Key != "Level_control_panel").ToDictionary(x => x.Key, x => x.Value);
            StaticData.AmpDic = _AMPOperate.GetAmpChanel().Where(x => x.Key != "Level_control_panel").ToDictionary(x => x.Key, x => x.Value.AmpGuid);
            SpeakerPresetList = new ObservableCollection<SpeakerPresetList>();
            ChannelStatus = new ObservableCollection<SpeakerPreset_ChannelState>();
            WinFileList = new ObservableCollection<DirectoryItem>();
            SpeakerStatusReset();
            #region 初始化通道
            // Display names come from the channel key. For example, "Chanel_3" becomes "3",
            // "Mix_2" becomes "Mix 2", and "Out_A" becomes "Out A".
            foreach (var item in _SysConfig.ChanelList.Where(i => i[2] != "Level_control_panel"))
            {
                string ChanelName = item[2];
                if (ChanelName.Contains("Chanel"))
                {
                    ChanelName = ChanelName.Replace("Chanel_", "");
                }
                else if (ChanelName.Contains("Mix"))
                {
                    ChanelName = ChanelName.Replace("Mix_", "Mix ");
                }
                else
                {
                    ChanelName = ChanelName.Replace("_", " ");
                }
                ProChanel_Name_Set result;
                // Names are taken from entry "1006". With no entry, or a blank first name, the
                // primary name shows "Unknown" and the secondary name is empty.
                _ChannelState[item[2]].ProChanelName_Set.TryGetValue("1006", out result);
                if (result is null)
                {
                    _ChannelState[item[2]].PrimaryProChanelName = "Unknown";
                    _ChannelState[item[2]].SecondaryProChanelName = "";
                }
                else
                {
                    _ChannelState[item[2]].PrimaryProChanelName = String.IsNullOrWhiteSpace(result.channelName1) ? "Unknown" : result.channelName1;
                    _ChannelState[item[2]].SecondaryProChanelName = String.IsNullOrWhiteSpace(result.channelName2) ? "" : result.channelName2;
                }

                _ChannelState[item[2]].Select = false;
                _ChannelState[item[2]].ChannelName = item[2];
                _ChannelState[item[2]].ChannelKey = item[2];
                _ChannelState[item[2]].Display = ChanelName;
                ChannelStatus.Add(_ChannelState[item[2]]);
            }
            #endregion

            await LoadDeviceSpeakerPreset();
            // When polling is switched back on while the device is online, the preset columns are
            // cleared and reloaded. The handler is added again each time the dialog opens.
            _onlineStatus.PropertyChanged += (o, i) =>
            {
                if (i.PropertyName == "Requeset" && _onlineStatus.Requeset)
                {
                    if (_onlineStatus.StateOnline == true)
                    {
                        SpeakerStatusReset();
                        LoadDeviceSpeakerPreset();
                    }
                }
            };
        }
        #region 视图
        /// <summary>
        /// 扬声器预设初始化
        /// </summary>
        /// 
        private void SpeakerStatusReset()
        {
            foreach (var item in _SysConfig.ChanelList.Where(i => i[2] != "Level_control_panel"))
            {
                _ChannelState[item[2]].Select = false;
                _ChannelState[item[2]].PresetName = "";
                _ChannelState[item[2]].PresetDetail = "";
                _ChannelState[item[2]].PresetId = "";
                _ChannelState[item[2]].LastUpdateTime = "";
                _ChannelState[item[2]].PresetActive = "";
            }

        }
        //删除扬声器预设
        private void DeleteAllDevSpkPreset()
        {
            // The selection is copied before it is cleared, so the blanking loop does not run over
            // a list that is changing.
            SelectedItems.ToList().ForEach(i =>
            {
                i.Select = false;
                i.PresetName = "";
                i.PresetDetail = "";
                i.PresetId = "";
                i.LastUpdateTime = "";
                i.PresetActive = "";
            });
            SelectedItems?.Clear();
        }
        private void IsExpandDevChannel_Action()
        {
            IsExpandDevChannel = !IsExpandDevChannel;
        }
        #endregion

        //刷新电脑转盘
        private async Task Function_Action(string obj)
        {
            if (obj == "PCRefresh")
                await PC_FileRefresh();
        }

        //文件名修改
        private void FileNameUpdate(object sender)
        {
            if ((ListBoxItem)sender == null) return;
            DirectoryItem file = (((ListBoxItem)sender)!).Content as DirectoryItem;
            // An empty or unchanged name does nothing.
            if (string.IsNullOrEmpty(file.RenameTxt) || String.Equals(file.Name, file.RenameTxt)) return;
            string newName = file.RenameTxt + file.FolderType;
            // The new name is checked against the device preset list by preset name and by file
            // name. A match cancels the rename and clears the edit text.
            SpeakerPresetList sp = SpeakerPresetList.FirstOrDefault(p => p.PresetName == file.RenameTxt || p.FileName == newName);
            if (sp != null)
            {
                file.RenameTxt = "";
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "FileExist11").Value},
                }, (r) => { });
                return;
            }
            try
            {
                FileInfo info = new FileInfo(Path.Combine(CurrentFolderPath, file.Name));
                // The file is read from CurrentFolderPath and moved into the folder on top of the
                // history stack. The two are expected to be the same folder.
                info.MoveTo(Path.Combine(_folderHistory.Peek().ToString(), newName));
                file.OldName = file.Name;
                file.Name = newName;
                file.RenameTxt = "";
                file.RenameVisibility = Visibility.Collapsed;
                // The last extension is removed for display. For example, "a.b.amPreset" shows as
                // "a.b".
                string[] temp = file.Name.Split('.');
                int max = temp.Length;
                List<string> temp2 = temp.Take(max - 1).ToList();
                file.PresetNameaddFolderType = string.Join(".", temp2);
            }
            catch (Exception ex)
            {
                // A failed move only writes to the log. The item keeps its old name and edit
                // state.
                LogHelper.WriteErrorLog(ex);
            }
        }
        //新建文件夹
        private void AddFolder()
        {
            try
            {
                if (Directory.Exists(CurrentFolderPath))
                {
                    // The folder is always named "NewFolder". If it already exists, nothing is
                    // created.
                    string path = Path.Combine(CurrentFolderPath, "NewFolder");
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);

                        // 可选：将新创建的文件夹名称的 TextBox 设置为可见和聚焦，以便用户可以输入新名称
                        ListBoxItem textBox = this.FindTextBoxForValue(Path.GetFileName(path));
                        if (textBox != null)
                        {
                            DirectoryItem directoryItem = textBox.DataContext as DirectoryItem;
                            directoryItem.RenameVisibility = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(ex);
            }
        }
        #region 扬声器预设
        //删除所有文件
        private void DeleteAllWinSpkPreset()
        {
            // Everything returned for the current folder is passed to File.Delete, one entry at a
            // time.
            if (Directory.Exists(CurrentFolderPath))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(CurrentFolderPath);
                FileSystemInfo[] fileSysInfos = dirInfo.GetFileSystemInfos();
                foreach (FileSystemInfo fileSysInfo in fileSysInfos)
                {
                    File.Delete(fileSysInfo.FullName);
                }
            }
        }
        //双击打开文件夹
        private void OpenFolder()
        {
            DirectoryItem folderItem = WinSelectedItem;
            string folderPath = Path.Combine(CurrentFolderPath, folderItem.Name);
            if (Directory.Exists(folderPath))
            {
                // Each folder opened is pushed, so Back can return one level at a time.
                _folderHistory.Push(folderPath);
                CurrentFolderPath = folderPath;
                CurrentPathDisplay = CalculatePathDisplay(CurrentFolderPath);
                LoadFolderContent(folderPath);
            }
        }
        /// <summary>
        /// 文件夹内容加载
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        private async Task LoadFolderContent(string folderPath)
        {
            try
            {
                WinFileList.Clear();
                if (Directory.Exists(folderPath))
                {
                    string[] files = Directory.GetFiles(folderPath);
                    string[] directories = Directory.GetDirectories(folderPath);
                    foreach (var dir in directories)
                    {
                        DirectoryItem file = new DirectoryItem();
                        string dirName = Path.GetFileName(dir);
                        file.Name = dirName;
                        file.RenameTxt = dirName;
                        file.PresetId = "";
                        file.PresetActiveStatus = "Inactive";
                        file.PresetDetail = null;
                        file.LastUpdateTime = null;
                        file.SpaceUsed = null;
                        file.PresetNameaddFolderType = dirName;
                        WinFileList.Add(file);

                        // If an item is selected and its row is found, that row's rename box is
                        // shown.
                        DirectoryItem folderItem = WinSelectedItem;
                        ListBoxItem textBox = folderItem is null ? null : this.FindTextBoxForValue(folderItem.Name);
                        if (textBox != null)
                        {
                            DirectoryItem directoryItem = textBox.DataContext as DirectoryItem;
                            directoryItem.RenameVisibility = Visibility.Visible;
                        }
                    }
                    foreach (var file in files)
                    {
                        DirectoryItem file_info = new DirectoryItem();
                        string fileName = Path.GetFileName(file);
                        var info = new FileInfo(file);
                        // Sizes are whole kilobytes rounded down, so a 900-byte file shows as
                        // "0KB".
                        string size = (info.Length / 1024).ToString() + "KB";
                        // .amfir files are never listed.
                        if (fileName.EndsWith(".amfir"))
                            continue;
                        try
                        {
                            file_info.Name = fileName;
                            file_info.PresetNameaddFolderType = fileName;
                            file_info.SpaceUsed = size;
                            file_info.PresetId = Path.GetFileNameWithoutExtension(file);
                            string presetName = string.Empty;
                            string[] temp = fileName.Split('.');
                            int max = temp.Length;
                            // Only .amPreset files get a preset name. Other files keep an empty
                            // PresetName and RenameTxt.
                            if (temp[max - 1] == "amPreset")
                            {
                                List<string> temp2 = temp.Take(max - 1).ToList();
                                presetName = string.Join(".", temp2);
                                // The name without ".amPreset" still goes through RemovExtension
                                // before it is shown.
                                presetName = RemovExtension(presetName);
                                file_info.PresetNameaddFolderType = string.Join(".", temp2);
                            }
                            file_info.PresetName = presetName;
                            file_info.RenameTxt = presetName;
                            file_info.PresetDetail = $"Name: {presetName}\r\n" +
                            $"File Name: {file_info.Name}\r\n" +
                            $"File Path: {folderPath}\r\n" +
                            $"Size: {size}\r\n" +
                            $"Modified: {info.LastWriteTime.ToString("yyyy/M/d HH:mm:ss")}\r\n" +
                            $"Created: {info.CreationTime.ToString("yyyy/M/d HH:mm:ss")}";
                            file_info.LastUpdateTime = info.LastWriteTime.ToString("yyyy/M/d HH:mm:ss");
                            file_info.PresetActiveStatus = "Inactive";
                        }
                        catch (Exception ex)
                        {
                            LogHelper.WriteErrorLog(ex);
                            // A file whose details fail to read is left out of the list, and the
                            // rest still load.
                            continue;
                        }

                        WinFileList.Add(file_info);
                    }
                    // This count includes folders as well as files.
                    PCPresetNum = WinFileList.Count().ToString();
                }
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(ex);
                // Any failure leaves an empty list and shows the path error message.
                WinFileList.Clear();
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
            {
                {"message",StaticData.StringResource.Find(i => i.Name == "PathException6").Value},
            }, (r) => { });
            }

        }
        /// <summary>
        /// 加载扬声器预设
        /// </summary>
        /// <returns></returns>
        private async Task LoadDeviceSpeakerPreset()
        {
            // Both lists are emptied before the reload, so a reload never stacks rows from an
            // earlier load.
            SelectedItems?.Clear();
            SpeakerPresetList.Clear();
            foreach (var i in _SysConfig.ChanelList.Where(i => i[2] != "Level_control_panel"))
            {
                SpeakerPreset_ChannelState item = ChannelStatus.FirstOrDefault(x => x.ChannelName == i[2]);
                // Each request is started without being awaited. Its callback runs later and skips
                // the channel if the request failed or the response has Status false.
                WebClient<string>.Get($"{i[2]}/preset", _WebUrl, (result, ex) =>
                {
                    if (ex != null) return;
                    HttpResult<UpdateCustomFir> devPreset = JsonConvert.DeserializeObject<HttpResult<UpdateCustomFir>>(result);
                    if (devPreset.Status)
                    {
                        if (devPreset.data.Count > 0)
                        {
                            int id = 0;
                            // Preset ids of 0xFFFFFF or more are ignored. The callback returns
                            // before the dispatcher step, so that channel keeps the blank state
                            // that SpeakerStatusReset gave it.
                            if (devPreset.data[0].id < 0xffffff)
                            {
                                id = devPreset.data[0].id;
                            }
                            else
                            {
                                return;
                            }
                            string guid = devPreset.data[0].guid;
                            // The web callback writes to objects the view is bound to, so the
                            // writes are sent through the dispatcher. Only active presets update
                            // the matching row in the channel view.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                item.PresetName = devPreset.data[0].name;
                                // The id is shown as six upper-case hex digits, then the guid. For
                                // example, id 0x1A2B with guid "abc" becomes "001A2B: abc". Delete
                                // and export later split this string at ':', so the format must
                                // stay as it is.
                                item.PresetId = id.ToString("X").ToUpper().PadLeft(6, '0') + ": " + guid;
                                item.PresetActive = string.Equals(devPreset.data[0].active, "true") ? "Active" : "Inactive";
                                item.PresetIdAndName = item.PresetId + " " + item.PresetName;
                                item.Active_Visibility = string.Equals(devPreset.data[0].active, "true");
                                item.Inactive_Visibility = !string.Equals(devPreset.data[0].active, "true");
                                if (item.Active_Visibility)
                                {
                                    ChannelStatus_Model model = _Channelview_vm.ChannelStatus.FirstOrDefault(x => x.Channel == i[2]);
                                    if (model != null)
                                    {
                                        model.CurrentPreset = item.PresetName;
                                    }
                                }
                            }));
                        }
                    }
                }, true);
                // This 100 ms pause spaces out the per-channel requests. It does not wait for
                // their responses, so some callbacks may still be pending when the loop ends.
                await Task.Delay(100);
            }
            // This shows the selected count over the channel count, excluding Level_control_panel.
            // For example, 2 selected of 8 channels shows "(2/8)". The value is taken as soon as
            // the loop ends.
            DevPresetNum = $"({SelectedItems.Count}/{_SysConfig.ChanelList.Where(i => i[2] != "Level_control_panel").Count()})";
            await Task.CompletedTask;
        }
        #endregion

        #region Command
        private void ExecuteCreateSpkPreset()
        {
            ShowCreateSpkPresetView();
        }
        private void ExecuteImportSpkPreset(string key)
        {
            var res = CheckDevice();
            if (res && SelectedItems is not null && SelectedItems.Count is not 0)
            {
                if (key == "Win")
                {
                    _dialogService.ShowDialog("ImportSpkPresetView", new DialogParameters()
                {
                    {"type","Win" }
                }, (r) =>
                {
                    if (r.Result == ButtonResult.OK)
                    {
                        BatchImportPresetPCToDevice_MC(r.Parameters.GetValue<List<PresetItemModel>>("SelectedList"));
                    }
                });
                }
                else
                {
                    _dialogService.ShowDialog("ImportSpkPresetView", new DialogParameters()
                {
                    {"type","USB" }
                }, (r) =>
                {
                    if (r.Result == ButtonResult.OK)
                    {
                        ImportSpkToDev.Execute();
                    }
                });
                }

            }
        }
        //删除预设
        private void ExecuteDeleteSpkPreset()
        {
            _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
            {
                {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetDel").Value},
            }, (r) =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    _dialogService.ShowDialog("ValidateCancelView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetDel2").Value},
                }, async (r) =>
                {
                    foreach (var item in SelectedItems)
                    {
                        // Channels with no preset id have nothing on the device, so they are
                        // skipped.
                        if (string.IsNullOrEmpty(item.PresetId))
                        {
                            continue;
                        }
                        // Once the device goes offline, the loop stops. Items after that point
                        // keep their preset fields.
                        if (!_verify.DeviceOnline)
                        {
                            break;
                        }
                        // Deleting needs the ContinueList entry with Language 1209 to have Id 1.
                        // First() throws if that entry is missing. Active presets are skipped, so
                        // only inactive ones are deleted.
                        if (_SysConfig.ContinueList.Where(k => k.Language == 1209)
                            .Select(k => k.Id).First() == 1 && item.PresetActive != "Active")
                        {
                            // A channel whose LockList entry is 255 counts as locked. It uses the
                            // factory password and does not need password verification.
                            bool islock = _SysConfig.LockList.Where(k => k.Language == item.Channel)
                                .Select(k => k.Id).First() == 255;
                            byte[] pwd = islock ? StaticData.FactoryPassword : StaticData.DevicePassword;
                            if (_verify.VerifyPassword || islock)
                            {
                                // Only the hex id before ':' goes to the device, with spaces
                                // removed. For example, "001A2B: abc" sends "001A2B".
                                WebClient<string> devWebClient = await HttpHandle.DeletePreset(item.PresetId.Split(':')[0].Replace(" ", ""), pwd, item.Channel);
                                if (devWebClient is null)
                                {
                                    // A missing client, a failed status or a missing verification
                                    // stops the whole batch, not just this item. Items already
                                    // cleared stay cleared.
                                    break;
                                }

                                //删除设备预设
                                if (devWebClient.Status)
                                {
                                    item.Select = false;
                                    item.PresetName = "";
                                    item.PresetDetail = "";
                                    item.PresetId = "";
                                    item.LastUpdateTime = "";
                                    item.PresetActive = "";
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }

                        }
                    }
                    // The count is refreshed once, after the loop, whether the loop finished or
                    // stopped early.
                    DevPresetNum = $"({SelectedItems.Count}/{_SysConfig.ChanelList.Where(i => i[2] != "Level_control_panel").Count()})";
                });
                }
            });



        }
        //删除文件列表预设
        private void ExecuteDeleteWinSpkPreset(object sender)
        {
            try
            {
                IList items = (IList)sender;
                Collection<DirectoryItem> collection = new Collection<DirectoryItem>();
                foreach (var i in items)
                {
                    collection.Add(i as DirectoryItem);
                }
                if (collection is not null && collection.Count > 0)
                {
                    _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetDel").Value},
                }, (r) =>
                {
                    if (r.Result == ButtonResult.OK)
                    {
                        _dialogService.ShowDialog("ValidateCancelView", new DialogParameters()
                    {
                        {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetDel2").Value},
                    }, (r) =>
                    {
                        foreach (DirectoryItem file in collection)
                        {
                            string[] strings = file.Name.Split('.');
                            if (strings.Length <= 1)
                            {
                                continue;
                            }
                            if (strings[strings.Length - 1] == "amPreset")
                            {
                                FileInfo info = new FileInfo(Path.Combine(CurrentFolderPath, file.Name));
                                info.Delete();
                            }
                        }
                        LoadFolderContent(CurrentFolderPath);
                    });
                    }
                });
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(ex);
            }
        }
        //更新满盘状态
        private void ExecuteUpdateSpkPreset()
        {
            _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
            {
                {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetMsg").Value },
            }, (r) =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    _dialogService.ShowDialog("ValidateCancelView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetMsg2").Value},
                }, async (r) =>
                {
                    // Polling is paused and pending web requests are cancelled, so nothing queries
                    // the device while it restarts.
                    _onlineStatus.Requeset = false;
                    _WebUrl?.CancelAsync();
                    if (!_verify.DeviceOnline)
                        return;
                    // A restart is allowed only when the device is online and the ContinueList
                    // entry with Language 1209 has Id 1.
                    if (!(_SysConfig.ContinueList.Where(k => k.Language == 1209).Select(k => k.Id).First() == 1))
                        return;

                    await _AMPOperate.SetDeviceMessAsync("cmd/ir/restart_hmi", new byte[1] { 0 }, "0");
                    this.ShowDialogAsync(new DialogParameters()
                        {
                          { "message",StaticData.StringResource.Find(i => i.Name=="Reset").Value },
                          {"timeout",30000 },
                          {"onlyMain",true }
                        }, "WaitingView",async result =>
                    {
                        if (result.Result == ButtonResult.OK)
                        {
                            foreach (var item in ChannelStatus)
                            {
                                if (item.PresetActive == "Active")
                                {
                                    // The active channels' current preset names are cleared,
                                    // because the restart leaves them unknown until the next
                                    // reload.
                                    item.Model.CurrentPreset = "";
                                }
                            }
                            Application.Current.Dispatcher.Invoke(async () =>
                            {
                                _onlineStatus.Requeset = false;
                                _WebUrl?.CancelAsync();
                                _onlineStatus.Requeset = false;
                                var device = _DevControl.filteredDevices.FirstOrDefault(kvpDevice =>
                                    (string)kvpDevice.DevInfo["ProductName_Factory"] == _DevMess.DevModelName);
                                // Every old socket is closed. The primary ip is then reconnected
                                // first, followed by the other ips.
                                foreach ((Socket? socket, Task<Socket?> GetSocket) in device.connection.sockets)
                                    socket?.Close();
                                device.connection.sockets = new List<(Socket?, Task<Socket?>)>
                                {
                                    HiQNetHelper.ConnectSocketAsync(device.connection.ip)
                                };
                                device.connection.sockets.AddRange(device.connection.otherIPs.ConvertAll(ip => HiQNetHelper.ConnectSocketAsync(ip)));
                                // The waits of 6 s and then 4 s give the device time to come back
                                // before the restart event is published and polling resumes.
                                await Task.Delay(6000);
                                _eventAggregator.GetEvent<UpdateMessageEvent>().Publish(new UpdateModel() { UpdateType = "ReStart" });
                                await Task.Delay(4000);
                                _onlineStatus.Requeset = true;
                            });

                        }
                        else
                        {
                            // If the waiting dialog does not end with OK, polling resumes straight
                            // away and no reconnect is attempted.
                            _onlineStatus.Requeset = true;
                        }
                    });
                });
                }
            });

        }
        //打开选中文件
        private void ExecuteOpenSpkPreset()
        {
            OpenFolder();
        }
        private void ShowCreateSpkPresetView()
        {
            _dialogService.ShowDialog("CreateSpkPresetView", new DialogParameters() { }, (r) => { });
        }
        //恢复命令
        private async Task ExecuteResetToDefault(string type)
        {
            // The type strings must match the command parameters exactly, including "Deveceice".
            if (type == "PC")
            {
                ResetToMC(type);
            }
            else if (type == "Deveceice")
            {
                // The device list is reloaded after a device reset, so the columns show the
                // presets from after the reset.
                await WebReset(type);
                await LoadDeviceSpeakerPreset();
            }
        }
        //扬声器预设恢复--本地
        private void ResetToMC(string type)
        {
            // With "PC", only the selected channels are reset. Any other type resets every
            // channel. An empty or null list does nothing.
            List<SpeakerPreset_ChannelState> ChannelList = null;
            if (type == "PC")
            {
                if (SelectedItems is null)
                    return;
                if (SelectedItems.Count == 0)
                    return;
                ChannelList = SelectedItems.ToList();
            }
            else
            {
                if (ChannelStatus is null)
                    return;
                if (ChannelStatus.Count == 0)
                    return;
                ChannelList = ChannelStatus.ToList();
            }

            foreach (var item in ChannelList)
            {
                if (item.ProChanelName_Set is null)
                    continue;
                if (!string.IsNullOrWhiteSpace(item.ProChanelName_Set.amPreset1000.description))
                {
                    string[] description = item.ProChanelName_Set.amPreset1000.description.Split(',');
                    // The description is split at commas and its second field is used, so a
                    // description with no comma throws here.
                    string[] ampGuidGainOffset = description[1].Split(' ');
                    //先找出增益值
                    if (ampGuidGainOffset.Length >= 2)
                    {
                        // Gain is recalculated only when this amplifier guid is one of the current
                        // device's amplifiers. The FIR and module copies below run either way.
                        string id = item.ProChanelName_Set.amPreset1000.ampGuidGainOffset[0].GetAmpGuid();
                        if (StaticData.AmpDic.ContainsValue(id))
                        {
                            float gainOffset = 0;
                            float gain = item.ProChanelName_Set.amPreset1000.ampGuidGainOffset[0].MCHextoDex();
                            //找出增益补偿
                            gainOffset = GetAmpGainOffset(item.ChannelName, id);
                            //做增益运算
                            gain = gain - gainOffset;
                            item.GainValue = gain;
                        }
                        //FIR
                        ResetFIRData(item.ChannelName, item.ProChanelName_Set.firParam);
                        //设备通道数据更新
                        UpdateAmForKey(_ChannelState[item.ChannelName].ProChanelName_Set, item.ProChanelName_Set.amPreset1000.ampGuidGainOffset, "1000");
                        UpdateAmForKey(_ChannelState[item.ChannelName].ProChanelName_Set, item.ProChanelName_Set.errorStateParam, "1007");
                        UpdateAmForKey(_ChannelState[item.ChannelName].ProChanelName_Set, item.ProChanelName_Set.deviceAlarmState, "1008");
                        //模块
                        Update(_ChannelState[item.ChannelName].AEC_NC, item.AEC_NC);
                        Update(_ChannelState[item.ChannelName].FreqResponse, item.FreqResponse);
                        Update(_ChannelState[item.ChannelName].MaxPower, item.MaxPower);
                        Update(_ChannelState[item.ChannelName].Status, item.Status);
                        Update(_ChannelState[item.ChannelName].PEQ, item.PEQ);
                        Update(_ChannelState[item.ChannelName].FIR, item.FIR);
                        Update(_ChannelState[item.ChannelName].SpeakerTest, item.SpeakerTest);
                        Update(_ChannelState[item.ChannelName].AmpInfo, item.AmpInfo);
                        Update(_ChannelState[item.ChannelName].Volt, item.Volt);
                        Update(_ChannelState[item.ChannelName].Clipping, item.Clipping);
                        Update(_ChannelState[item.ChannelName].Temp, item.Temp);
                        Update(_ChannelState[item.ChannelName].SpeakerNum, item.SpeakerNum);
                        Update(_ChannelState[item.ChannelName].ManufactureDate, item.ManufactureDate);
                        Update(_ChannelState[item.ChannelName].WorkTime, item.WorkTime);
                        Update(_ChannelState[item.ChannelName].Protect, item.Protect);
                        Update(_ChannelState[item.ChannelName].ProChanelName_Set.amPreset1000, item.ProChanelName_Set.amPreset1000);
                        Update(_ChannelState[item.ChannelName].ProChannelName, item.ProChannelName);
                        Update(_ChannelState[item.ChannelName].Limiter, item.Limiter);
                        Update(_ChannelState[item.ChannelName].DelayTime, item.DelayTime);
                    }
                }
            }
        }
        private void ResetChannelData(string channel, Dictionary<string, FIRParam> firparam)
        {
            if (firparam is null)
                return;
            _ChannelState[channel].ProChanelName_Set.firParam["l"].size = firparam["l"].size;
            _ChannelState[channel].ProChanelName_Set.firParam["l"].data = firparam["l"].data;
            _ChannelState[channel].ProChanelName_Set.firParam["l"].guid = firparam["l"].guid;
            _ChannelState[channel].ProChanelName_Set.firParam["l"].fileId = firparam["l"].fileId;
            _ChannelState[channel].ProChanelName_Set.firParam["l"].fileName = firparam["l"].fileName;
            _ChannelState[channel].ProChanelName_Set.firParam["l"].id = firparam["l"].id;
            _ChannelState[channel].ProChanelName_Set.firParam["l"].mid = firparam["l"].mid;
            _ChannelState[channel].ProChanelName_Set.firParam["l"].pid = firparam["l"].pid;
        }
        private float GetAmpGainOffset(string channel, string guid)
        {
            // Two parameters are read into the same frame variable. Only the frame from the second
            // read, "1003", is examined below.
            int paramid = _AMPOperate.GetParamId((int)HiQNetHelper.ConvertToLong($"{_ChannelState[channel].Channel_Order}.{StaticData.AmpDic[channel]}"), "1000");
            _DevControl.GeDeviceMess(paramid, out DataFrame dataFrame);
            paramid = _AMPOperate.GetParamId((int)HiQNetHelper.ConvertToLong($"{_ChannelState[channel].Channel_Order}.{StaticData.AmpDic[channel]}"), "1003");
            _DevControl.GeDeviceMess(paramid, out dataFrame);
            if (dataFrame != null)
            {
                // The raw bytes are reread as 16-bit words, and a trailing odd byte is dropped.
                // For example, a 6-byte frame gives 3 words.
                ushort[] datas = new ushort[dataFrame.Data.Length / 2];
                Buffer.BlockCopy(dataFrame.Data, 0, datas, 0, datas.Length * 2);
                int paramId = HiQNetHelper.GetGainTableIndex(datas);
                DevInfo devInfo_mc = _PresetBll.GetDevInfo(guid, StaticData.DevModelMC);
                // The table index must be 0 or 1. It picks one space-separated hex token from the
                // device info data. Any other index, or no frame, gives an offset of 0.
                if (devInfo_mc is not null && paramId <= 1 && paramId >= 0 && devInfo_mc.Data.Length >= 4)
                {
                    string list_16 = devInfo_mc.Data;
                    string[] num_16 = list_16.Split(' ');
                    return HiQNetHelper.MCHextoDex(num_16[paramId]);
                }

            }
            return 0;
        }

        private void ResetFIRData(string channel, Dictionary<string, FIRParam> firparam)
        {
            if (firparam is null)
                return;
            // Both "l" and "r" entries must be present, although only "l" is copied.
            if (!firparam.ContainsKey("l") || !firparam.ContainsKey("r"))
                return;
            Update(_ChannelState[channel].ProChanelName_Set.firParam["l"], firparam["l"]);
        }
        //赋值
        private void Update<T>(T source, T target)
        {
            // Values are read from the second argument and written to the first one. The
            // properties come from the runtime type of the second argument.
            foreach (PropertyDescriptor item in TypeDescriptor.GetProperties(target))
            {
                // These identity and display properties are never copied, so the receiving object
                // keeps its own names and ids.
                if (item.Name == "p_id" || item.Name == "Current" || item.Name == "Display" || item.Name == "Mchid" || item.Name == "Mid" || item.Name == "Name" || item.Name == "Pid" || item.Name == "Pridisplay")
                {
                    continue;
                }
                item.SetValue(source, item.GetValue(target));
            }
        }
        //赋值
        private void UpdateAmForKey<T>(Dictionary<string, T> source, Dictionary<string, T> target, string key) where T : new()
        {
            Dictionary<string, T> dic_source = source;
            if (dic_source is not null)
            {
                // The copy happens only when both dictionaries hold the key. Otherwise both stay
                // unchanged.
                if (dic_source.ContainsKey(key))
                {
                    Dictionary<string, T> dic_target = target;
                    if (dic_target.TryGetValue(key, out T value))
                    {
                        // A key that exists with a null value gets a new instance before the copy,
                        // so the copy always has somewhere to write.
                        if (dic_source[key] == null)
                            dic_source[key] = new T();
                        Update(dic_source[key], value);
                    }
                }
            }
        }

        /// <summary>
        /// This scans in blocks of 256 bytes and returns the index of the first byte that is not
        /// 0xFF, meaning a byte with a free slot. The array length is expected to be a multiple of
        /// 256. For example, with bytes 0 to 2 at 0xFF and byte 3 at 0x7F, it returns 3.
        /// </summary>
        private int FindFirstAvailableId(byte[] idControl)
        {
            // Find the first '0' in the bit array
            for (int i = 0; i < idControl.Length; i += 256)
            {
                for (int j = 0; j < 256; j++)
                {
                    if (idControl[j + i] != 255)
                    {
                        return j + i;
                    }
                }
            }
            // A result of -1 means every byte is 0xFF.
            return -1; // No available ID
        }
        #endregion Command
        #region 文件操作
        /// <summary>
        /// 文件查询监管
        /// <returns></returns>
        private async Task PC_FileRefresh()
        {
            await LoadFolderContent(CurrentFolderPath);
        }
        #endregion
        #region 文件导入
        private async void ExecuteBackCommand()
        {
            // The root entry is never popped, so Back does nothing at the top level.
            if (_folderHistory.Count > 1)
            {
                _folderHistory.Pop(); // 移除当前目录
                string previousFolderPath = _folderHistory.Peek();
                CurrentFolderPath = previousFolderPath;
                CurrentPathDisplay = CalculatePathDisplay(CurrentFolderPath);
                await LoadFolderContent(previousFolderPath);
            }
        }
        private async void ExecuteClickListBoxFile(DirectoryItem directoryItem)
        {
            await Task.CompletedTask;
        }
        private async Task ExecuteExportSpkToWin()
        {
            if (SelectedItems is null || SelectedItems.Count == 0)
            {
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "NoOption").Value },
                }, async (r) => { });
                return;
            }
            // A single selection is saved straight to the chosen file. Several selections pass
            // only the chosen folder to Config.
            if (SelectedItems.Count == 1)
            {

                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = StaticData.StringResource.Find(i => i.Name == "Amplifierpr_s_ms_").Value;
                saveFileDialog.RestoreDirectory = true;
                // The suggested file name is the preset name plus ".amPreset".
                saveFileDialog.FileName = SelectedItems.First().PresetName + ".amPreset";
                if (saveFileDialog.ShowDialog() == true)
                {
                    try
                    {
                        (string data, bool temp) = await Config(SelectedItems.ToList(), saveFileDialog.FileName, saveFileDialog.FileName);
                        if (temp)
                        {
                            saveFileDialog.FilterIndex = 2;
                            using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                            {
                                using StreamWriter writer = new StreamWriter(fileStream);
                                writer.WriteLine(data);
                            }
                            _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                        {
                            {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset4").Value }
                        }, async (r) => { });
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteErrorLog(ex);
                        _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset6").Value }
                    }, async (r) => { });
                    }
                }
            }
            if (SelectedItems.Count > 1)
            {
                //操作文件夹
                var saveFileDialog = new Microsoft.Win32.SaveFileDialog
                {
                    Filter = StaticData.StringResource.Find(i => i.Name == "Amplifierpr_s_ms_").Value,
                    FileName = "SpeakerPresets.amPreset"
                };
                if (saveFileDialog.ShowDialog() == true)
                {
                    try
                    {
                        (string data, bool temp) = await Config(SelectedItems.ToList(), Path.GetDirectoryName(saveFileDialog.FileName), saveFileDialog.FileName);
                        if (temp)
                        {
                            _dialogService.ShowDialog("DialogConfirmView", new DialogParameters()
                        {
                            {"message",StaticData.StringResource.Find(i => i.Name == "ExportSpkPreSuccess").Value }
                        }, (r) => { });
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteErrorLog(ex);
                        _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"message",StaticData.StringResource.Find(i => i.Name == "ExportSpkPreFail").Value }
                    }, (r) => { });
                    }
                }
            }
            await Task.CompletedTask;
        }
        private void ExportSpkToWin_Action(string savePath)
        {
            // Nothing is written when the current folder path is exactly the configured preset
            // path string.
            if (CurrentFolderPath == _ConfigResource.TextResource.Find(i => i.Name == "SpkPresetPath").Value)
            {
                return;
            }
            try
            {
                List<SpeakerPreset_ChannelState> list = new List<SpeakerPreset_ChannelState>();
                if (string.IsNullOrEmpty(WinSelectedItem.PresetId))
                {
                    _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"message",StaticData.StringResource.Find(i => i.Name == "NoOption").Value },
                    }, async (r) => { });
                    return;
                }
                SpeakerPreset_ChannelState selectItem = ChannelStatus.FirstOrDefault(i => i.PresetId == WinSelectedItem.PresetId || i.Model.PresetId == WinSelectedItem.PresetId);
                // This adds exactly one entry, which may be null when no channel matches.
                for (int i = 0; i < 1; i++)
                {
                    list.Add(selectItem);
                }
                (string data, bool temp) = Config(list, savePath, WinSelectedItem.Name).Result;
                if (temp)
                {
                    WinSelectedItem.PresetDetail = $"Name: {WinSelectedItem.PresetName}\r\n" +
                            $"File Name: {WinSelectedItem.Name}\r\n" +
                            $"File Path: {savePath}\r\n" +
                            $"Size: {WinSelectedItem.SpaceUsed}\r\n" +
                            $"LastUpdateTime: {WinSelectedItem.LastUpdateTime}\r\n" +
                            $"PresetId: {WinSelectedItem.PresetId}";
                    StreamWriter sr = File.CreateText(savePath);
                    sr.WriteLine(data);
                    sr.Close();
                    _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset4").Value }
                    }, async (r) => { });
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(ex);
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset6").Value }
                }, async (r) => { });
            }
        }
        //将文件导入设备
        private async Task ExecuteImportSpkToDev_Action()
        {
            // File.Exists here checks the bare file name, which is resolved against the working
            // directory and not against CurrentFolderPath.
            if (File.Exists(WinSelectedItem.Name))
            {
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "FileExist12").Value },
                }, async (r) => { });
                return;
            }
            string json;
            using (StreamReader sr = File.OpenText(Path.Combine(CurrentFolderPath, WinSelectedItem.Name)))
            {
                json = await sr.ReadToEndAsync();
            }

            await Task.CompletedTask;
        }
        private void ExecuteImportSpkToDev()
        {
            ImportPresetToDevice(WinSelectedItem, _DevMess, _SysConfig);
        }
        private async Task BatchImportPresetPCToDevice_MC(List<PresetItemModel> SelectedList)
        {
            string tempName = "";
            try
            {
                foreach (var item in SelectedList)
                {
                    // The file is found by its edited name. If nothing matches, the next line
                    // throws, and the catch shows the failure message with the last file name it
                    // reached.
                    WinSelectedItem = WinFileList.FirstOrDefault(i => i.RenameTxt == item.PresetName);
                    // The name is cut at its first dot. For example, "a.b.amPreset" gives "a".
                    tempName = WinSelectedItem.Name.Split('.')[0];
                    (DevMess model, DevRelatedInfo devInfo) = _DevMess.SetDeviceReletedInfoWithDevMess(_DevMess.DevGuid, _DevMess.ChannelKey);
                    // Each import runs on a worker task, and each one is awaited before the next
                    // file starts.
                    await Task.Factory.StartNew(() => { ImportPresetToDevice(WinSelectedItem, model, devInfo); });
                }
                await LoadFolderContent(_ConfigResource.TextResource.Find(i => i.Name == "SpkPresetPath").Value);
                _eventAggregator.GetEvent<UpdateMessageForDevViewEvent>().Publish(new DevViewModel_UpdateModel { Prologue = "SpeakerPreset" });
                _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetImportSucc").Value},
                }, (r) => { });
            }
            catch (Exception ex)
            {
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",$"{StaticData.StringResource.Find(i=>i.Name=="File3").Value.Replace("{filename}",tempName)}" },
                }, (r) => { });
                LogHelper.WriteErrorLog(ex);
            }
        }
        //导入预设到设备
        private void ImportPresetToDevice(DirectoryItem selectItem, DevMess devMess, DevRelatedInfo devInfo)
        {
            try
            {
                string json = JsonConvert.SerializeObject(new SpeakerPresetModel() { count = 1 });
                PresetChannelModel jsonfile = JsonConvert.DeserializeObject<PresetChannelModel>(json);
                string selectCh = "Amp";
                VerifyWinPath(selectCh);
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(ex);
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset2").Value },
                }, (r) => { });
            }
        }
        private void BatchExportPresetDeviceToPC()
        {
            if (SelectedItems.Count == 0)
            {
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset5").Value },
                }, (r) => { });
                return;
            }
            if (SelectedItems.All(x => string.IsNullOrEmpty(x.PresetName)))
            {
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset5").Value },
                }, (r) => { });
                return;
            }
            try
            {
                List<string> dupPresetList = new List<string>();
                List<SpeakerPreset_ChannelState> list = SelectedItems.Where(i => !string.IsNullOrEmpty(i.PresetId)).ToList();

                List<string> fileNames = new List<string>();
                if (WinFileList is not null)
                    fileNames = WinFileList.Select(i => i.RenameTxt).ToList();
                foreach (var item in list)
                {
                    // Presets whose names match a listed file name are collected, and the user is
                    // asked whether to overwrite them.
                    if (fileNames.Contains(item.PresetName))
                        dupPresetList.Add(item.PresetName);
                }
                if (dupPresetList.Count != 0)
                {
                    _dialogService.ShowDialog("DialogOverwriteView", new DialogParameters()
                    {
                        {"message",string.Format(StaticData.StringResource.Find(i=>i.Name=="SpkPresetMsg4").Value,string.Join(",",dupPresetList)) },
                        {"timeout",2000 }
                    }, (r) =>
                    {
                        if (r.Result == ButtonResult.Yes)
                        {
                            List<PresetItemModel> SelectedList = new List<PresetItemModel>();
                            // The list is built from every channel that has a preset, not only the
                            // selected ones. Channels with no matching PC file are skipped.
                            foreach (var p in ChannelStatus.Where(i => !string.IsNullOrEmpty(i.PresetId)))
                            {
                                var tempfileName = WinFileList.FirstOrDefault(i => i.RenameTxt == p.PresetName);
                                if (tempfileName is null || string.IsNullOrEmpty(tempfileName.Name))
                                {
                                    continue;
                                }
                                SelectedList.Add(new PresetItemModel(){
                                    Channel = p.Channel,
                                    ChannelKey = p.ChannelKey,
                                    ChannelName = p.ChannelName,
                                    ConnectIp =p.ConnectIp,
                                    PresetName = tempfileName.PresetNameaddFolderType.Split('.')[0],
                                    PresetDetail = p.PresetDetail,
                                    PresetId = p.PresetId,
                                    PresetName2 = p.PresetName,
                                    LastUpdateTime = p.LastUpdateTime
                                });
                            }
                            _dialogService.ShowDialog("ValidateCancelView", new DialogParameters()
                            {
                                {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetImport").Value},
                            }, async (r) =>
                            {
                                // The batch is started without being awaited. The confirm callback
                                // returns after 3 s whether or not the batch has finished.
                                Task.Factory.StartNew(() => { BatchImportPresetPCToDevice_MC(SelectedList); });
                                await Task.Delay(3000);
                            });
                        }
                    });
                    return;
                }
                List<PresetItemModel> SelectedList2 = new List<PresetItemModel>();
                foreach (var p in ChannelStatus.Where(i => !string.IsNullOrEmpty(i.PresetId)))
                {
                    var tempfileName = WinFileList.FirstOrDefault(i => i.RenameTxt == p.PresetName);
                    if (tempfileName is null || string.IsNullOrEmpty(tempfileName.Name))
                    {
                        continue;
                    }
                    SelectedList2.Add(new PresetItemModel()
                    {
                        Channel = p.Channel,
                        ChannelKey = p.ChannelKey,
                        ChannelName = p.ChannelName,
                        ConnectIp = p.ConnectIp,
                        PresetName = tempfileName.PresetNameaddFolderType.Split('.')[0],
                        PresetDetail = p.PresetDetail,
                        PresetId = p.PresetId,
                        PresetName2 = p.PresetName
                    });
                }

                // When there are no duplicates, the batch starts straight away without a second
                // confirmation.
                Task.Factory.StartNew(() => { BatchImportPresetPCToDevice_MC(SelectedList2); });
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(ex);
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset6").Value },
                }, (r) => { });
            }
        }
        private async Task BatchExportPresetDeviceToPC_MC(List<PresetItemModel> SelectedList)
        {
            Tu_Params[] import_param = new Tu_Params[1] { Tu_Params.Import };
            RightContext_Model rightContext = _verify.GetRightStateMode(import_param, new Tu_Params[1] { Tu_Params.UserDefaultFile }, out _);
            string tempName = "";
            try
            {
                foreach (var item in SelectedList)
                {
                    WinSelectedItem = WinFileList.FirstOrDefault(i => i.RenameTxt == item.PresetName);
                    tempName = WinSelectedItem.Name.Split('.')[0];
                    (DevMess model, DevRelatedInfo devInfo) = _DevMess.SetDeviceReletedInfoWithDevMess(_DevMess.DevGuid, _DevMess.ChannelKey);
                    await Task.Factory.StartNew(() => { ImportPresetToDevice(WinSelectedItem, model, devInfo); });
                }
                await LoadFolderContent(_ConfigResource.TextResource.Find(i => i.Name == "SpkPresetPath").Value);
                _eventAggregator.GetEvent<UpdateMessageForDevViewEvent>().Publish(new DevViewModel_UpdateModel { Prologue = "SpeakerPreset" });
                _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetImportSucc").Value},
                }, (r) => { });
            }
            catch (Exception ex)
            {
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",$"{StaticData.StringResource.Find(i=>i.Name=="File3").Value.Replace("{filename}",tempName)}" },
                }, (r) => { });
                LogHelper.WriteErrorLog(ex);
            }
        }
        private void ExPortPresetToPC_Action(SpeakerPresetList selectItem, DevMess devMess, DevRelatedInfo devInfo, string savePath)
        {
            // This uses the same rule as the folder export: nothing is done while the configured
            // preset folder is current.
            if (CurrentFolderPath == _ConfigResource.TextResource.Find(i => i.Name == "SpkPresetPath").Value)
            {
                return;
            }
            try
            {
                // The channel is matched on the hex id part of its preset id, ignoring the guid
                // and spaces.
                List<SpeakerPreset_ChannelState> list = new List<SpeakerPreset_ChannelState>() { ChannelStatus.FirstOrDefault(k => k.PresetId.Split(':')?[0].Replace(" ", "") == selectItem.PresetId.Split(':')?[0].Replace(" ", "")) };
                string path = Path.Combine(savePath, $"{selectItem.PresetName}.amPreset");
                VerifyWinPath(string.Empty);
                (string data, bool temp) = Config(list, path, selectItem.PresetName, devMess, devInfo).Result;
                if (temp)
                {
                    _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset4").Value }
                    }, async (r) =>
                    {
                        // The file is written only after the user closes the confirmation dialog.
                        await FileHelper.WriteFileAsync(path, data);
                        await Task.CompletedTask;
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(ex);
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset6").Value }
                }, async (r) => { });
            }
        }
        /// <summary>
        /// The devMess argument is not read here.
        /// </summary>
        private void RefreshDevPresetNum(DevMess devMess)
        {
            DevPresetNum = $"({SelectedItems.Count}/{_SysConfig.ChanelList.Where(i => i[2] != "Level_control_panel").Count()})";
        }
        private void RefreshPCPresetNum()
        {
            PCPresetNum = WinFileList.Count().ToString();
        }
        //把要删除的文件找出来，转化成bit
        private int CountBits(byte[] bytes)
        {
            // This is the total number of set bits across all the bytes. An empty array gives 0.
            return bytes.Sum(b => CountOnesInByte(b));
        }
        //计算单字节有多少位上为1
        private int CountOnesInByte(byte b)
        {
            // This counts the set bits by shifting right until the value is zero. For example,
            // 0b1011 gives 3, and 0 gives 0.
            int count = 0;
            while (b > 0)
            {
                count += b & 1;
                b >>= 1;
            }
            return count;
        }
        #endregion
        #region Web
        private void WebDeletePreset()
        {
            // Polling is paused and pending requests are cancelled before the device list is read.
            _onlineStatus.Requeset = false;
            _WebUrl?.CancelAsync();
            _RefreshDevice.GetAmpHttpList(_DevControl.GetDeviceList(), out var ips);
        }
        private void WebClearPreset()
        {
            if (File.Exists(Path.Combine(EnvironmentPath, "BuildIn", "clearpreset.amcfg")))
            {
                _RefreshDevice.GetAmpHttpList(_DevControl.GetDeviceList(), out var ips);
            }
            }
        private async Task BatchImportPresetPCToDevice_Web(List<PresetItemModel> SelectedList)
        {
            Tu_Params[] import_param = new Tu_Params[1] { Tu_Params.Import };
            RightContext_Model rightContext = _verify.GetRightStateMode(import_param, new Tu_Params[1] { Tu_Params.UserDefaultFile }, out _);
            string tempName = "";
            try
            {
                foreach (var item in SelectedList)
                {
                    WinSelectedItem = WinFileList.FirstOrDefault(i => i.RenameTxt == item.PresetName);
                    string path = Path.Combine(EnvironmentPath, "Users", "Local", "HOME", _SysConfig.AcountSelect, _SysConfig.ProjectSelect, _ConfigResource.TextResource.Find(i => i.Name == "SpkPresetPath").Value, WinSelectedItem.Name);

                    await ImportPreser_Web(path);
                }
                await LoadFolderContent(_ConfigResource.TextResource.Find(i => i.Name == "SpkPresetPath").Value);
                _eventAggregator.GetEvent<UpdateMessageForDevViewEvent>().Publish(new DevViewModel_UpdateModel { Prologue = "SpeakerPreset" });
                _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetImportSucc").Value},
                }, (r) => { });
            }
            catch (Exception ex)
            {
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",$"{StaticData.StringResource.Find(i=>i.Name=="File3").Value.Replace("{filename}",tempName)}" },
                }, (r) => { });
                LogHelper.WriteErrorLog(ex);
            }
        }
        private async Task ExportPreset_Web(string savePath)
        {
            try
            {
                List<SpeakerPreset_ChannelState> list = new List<SpeakerPreset_ChannelState>();
                if (string.IsNullOrEmpty(WinSelectedItem.PresetId))
                {
                    _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"message",StaticData.StringResource.Find(i => i.Name == "NoOption").Value },
                    }, async (r) => { });
                    return;
                }
                // This adds exactly one entry, matched on the channel's own preset id or on its
                // model's preset id.
                for (int i = 0; i < 1; i++)
                {
                    list.Add(ChannelStatus.FirstOrDefault(i => i.PresetId == WinSelectedItem.PresetId || i.Model.PresetId == WinSelectedItem.PresetId));
                }
                // ".amPreset" is added after the item's full file name.
                string path = Path.Combine(EnvironmentPath, "Users", "Local", "HOME", _SysConfig.AcountSelect, _SysConfig.ProjectSelect, _ConfigResource.TextResource.Find(i => i.Name == "SpkPresetPath").Value, $"{WinSelectedItem.Name}.amPreset");
                (string data, bool temp) = await Config(list, path, WinSelectedItem.Name);
                if (temp)
                {
                    WinSelectedItem.PresetDetail = 
                            $"Name: {WinSelectedItem.PresetName}\r\n" +
                            $"File Name: {WinSelectedItem.Name}\r\n" +
                            $"File Path: {savePath}\r\n" +
                            $"Size: {WinSelectedItem.SpaceUsed}\r\n" +
                            $"LastUpdateTime: {WinSelectedItem.LastUpdateTime}\r\n" + 
                            $"PresetId: {WinSelectedItem.PresetId}";
                    StreamWriter sr = File.CreateText(path);
                    sr.WriteLine(data);
                    sr.Close();
                    _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset4").Value }
                    }, async (r) => { });
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(ex);
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"message",StaticData.StringResource.Find(i => i.Name == "ImportSpkPreset6").Value }
                }, async (r) => { });
            }
        }
        private async Task WebReset(string type)
        {
            _onlineStatus.Requeset = false;
            await Task.Factory.StartNew(() =>
            {
                _WebUrl?.CancelAsync();
            });
            // Polling is paused and requests are cancelled even when the type does not match.
            if (type != "Deveceice") return;
            // A device reset runs only when BuildIn/deactive.amcfg exists.
            if (File.Exists(Path.Combine(EnvironmentPath, "BuildIn", "deactive.amcfg")))
            {
                string path = Path.Combine(EnvironmentPath, "BuildIn", "deactive.amcfg");
                string json = JsonConvert.SerializeObject(JsonConvert.DeserializeObject<ApplicationDirectory>(File.ReadAllText(path)));

                List<int> channelnum = new List<int>();
                _HiQNetCommunication.ReportOrNoReportCustomChannel(_HiQNetCommunication.GetDeviceMessList(),out _, ref channelnum);
                Dictionary<string, List<int>> v = _ClientMessageProcess.GetChannelOrderByType("IP");
                _HiQNetCommunication.HTTPDataSend(v, new List<string>(), _HiQNetCommunication.GetDeviceMessList(), json);
                WebClient<string>.Request("PATCH", $"{_DevMess.ChannelKey}", _WebUrl, (result, ex) =>
                {
                    if (ex != null) return;
                }, true);
                ApplicationDirectory? p = JsonConvert.DeserializeObject<ApplicationDirectory>(File.ReadAllText(path));
                var regieter = _HiQNetCommunication.GetDeviceMessList().FirstOrDefault();
                var ip = regieter.devConnect.Ip;
                // An HMI-protocol device uses its own id. Any other device uses an order built
                // from the channel order and the hex MCH id and pid.
                var order = _DevMess.DevInfo.DevProtocol == _HiQNetCommunication.CommunicationInterface.GetHmiProtocol() ? _DevMess.DevInfo.Id : (int)HiQNetHelper.ConvertToLong($"{_HiQNetCommunication.CommunicationInterface.Get_Channel_Order(0, _DevMess.ChannelKey)}.{regieter.devCache.DeviceMcHId:X}.{regieter.devCache.DevicePid:X}");
                HttpHandle.SendMulWeb(p, ip, order, out var err, _SysConfig.ChanelList.Select(k => k[2]).ToList());
                _eventAggregator.GetEvent<UpdateMessageForDevViewEvent>().Publish(new DevViewModel_UpdateModel { Prologue = "Function" });
                _eventAggregator.GetEvent<UpdateMessageForPresetViewEvent>().Publish(new UpdatePresetViewModel() { ActionType = "" });

            }
        }
        private async Task BatchImportPreser_Web(List<PresetItemModel> SelectedList)
        {
            Tu_Params[] import_param = new Tu_Params[1] { Tu_Params.Import };
            RightContext_Model rightContext = _verify.GetRightStateMode(import_param, new Tu_Params[1] { Tu_Params.UserDefaultFile }, out _);
            foreach (var item in SelectedList)
            {
                WinSelectedItem = WinFileList.FirstOrDefault(i => i.RenameTxt == item.PresetName);
                string path = Path.Combine(EnvironmentPath, "Users", "Local", "HOME", _SysConfig.AcountSelect, _SysConfig.ProjectSelect, _ConfigResource.TextResource.Find(i => i.Name == "SpkPresetPath").Value, WinSelectedItem.Name);

                await ImportPreser_Web(path);
            }
            await LoadFolderContent(_ConfigResource.TextResource.Find(i => i.Name == "SpkPresetPath").Value);
            _eventAggregator.GetEvent<UpdateMessageForDevViewEvent>().Publish(new DevViewModel_UpdateModel { Prologue = "SpeakerPreset" });
            _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
            {
                {"message",StaticData.StringResource.Find(i => i.Name == "SpkPresetImportSucc").Value},
            }, (r) => { });
        }
        private async Task ImportPreser_Web(string path)
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogHelper.WriteErrorLog(e);
            }
        }
        #endregion
    }
}
