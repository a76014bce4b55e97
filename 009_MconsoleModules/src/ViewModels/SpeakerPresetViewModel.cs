/*
 * Backs a speaker preset dialog with two sides: the current device's speaker channels, each
 * showing the preset name the device holds, and a local folder of ".amPreset" files. Creating or
 * exporting turns the chosen channels' gain and delay blocks into JSON through Config. Importing
 * reads such a file back, writes each listed channel's gain, delay and preset name into the device
 * model, and sends them on the device's link. OnDialogOpened must run first, because it builds the
 * channel map, the collections and the folder history that every other method relies on. Moving
 * between folders pushes or pops _folderHistory, sets CurrentFolderPath to the folder entered, and
 * rebuilds WinFileList through LoadFolderContent.
 */
using AppHelper;
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule;
using Mconsole.Modules.Models.Win;
using Mconsole.Services;
using Microsoft.Win32;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Controls;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule.SpeakerPreset;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Dialog view model. Prism's dialog service calls OnDialogOpened on it, and its commands are
    /// bound from the view.
    /// </summary>
    public class SpeakerPresetViewModel : WinViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// The device-operation service is stored but never read below; sends go through
        /// DevOperateRelevantMethod.Instance instead.
        /// </summary>
        private IAMPOperate _AMPOperate;
        private readonly ICustomerVerify _verify;
        /// <summary>
        /// Only stores the injected services and creates the history stack. Channels and
        /// collections are built in OnDialogOpened, so a command run before that sees null
        /// collections.
        /// </summary>
        public SpeakerPresetViewModel(IDialogService dialogService, IEventAggregator eventAggregator, IAMPOperate aMPOperate, ICustomerVerify verify)
        {
            _dialogService = dialogService;
            _eventAggregator = eventAggregator;
            _AMPOperate = aMPOperate;
            _verify = verify;
            _folderHistory = new Stack<string>();
        }

        /// <summary>
        /// Maps each speaker channel key (the keys of CurMess.Gain_Spk_List) to its row.
        /// ChannelStatus holds the same row objects, so a change made through either one is visible
        /// in the view.
        /// </summary>
        private Dictionary<string, SpeakerPreset_ChannelState> _ChannelState;
        private ObservableCollection<SpeakerPreset_ChannelState> _channelStatus;
        public ObservableCollection<SpeakerPreset_ChannelState> ChannelStatus
        {
            get { return _channelStatus; }
            set { SetProperty(ref _channelStatus, value); }
        }
        private ObservableCollection<SpeakerPresetList> _speakerPresetList;
        /// <summary>
        /// Its setter raises no change notification. The collection is created once in
        /// OnDialogOpened and is only cleared in place afterwards.
        /// </summary>
        public ObservableCollection<SpeakerPresetList> SpeakerPresetList
        {
            get { return _speakerPresetList; }
            set { _speakerPresetList = value; }
        }
        private ObservableCollection<DirectoryItem> _winFileList;
        /// <summary>
        /// Rows for the folder now shown: folders first, then files. LoadFolderContent clears and
        /// refills it.
        /// </summary>
        public ObservableCollection<DirectoryItem> WinFileList
        {
            get { return _winFileList; }
            set { SetProperty(ref _winFileList, value); }
        }
        private ObservableCollection<SpeakerPreset_ChannelState> _selectedItems;
        /// <summary>
        /// The device channels picked in the view. Export, device delete and the import command all
        /// do nothing useful while it is empty.
        /// </summary>
        public ObservableCollection<SpeakerPreset_ChannelState> SelectedItems
        {
            get { return _selectedItems; }
            set { _selectedItems = value; }
        }
        private DirectoryItem _winselectedItem;
        /// <summary>
        /// The file row that open, import and the password check act on.
        /// BatchImportPresetPCToDevice_MC overwrites it once per imported file.
        /// </summary>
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

        /// <summary>
        /// Each command is created on its first read and then reused, so every binding gets the
        /// same instance.
        /// </summary>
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
        /// <summary>
        /// Raises ScrllToEnd_Event with an index. When nothing has subscribed, the null-conditional
        /// call does nothing.
        /// </summary>
        private void ScrllToEnd_Event_Invoke(int index)
        {
            ScrllToEnd_Event?.Invoke(index);
        }

        /// <summary>
        /// The folder WinFileList shows. Rename, delete and import all build file paths by joining
        /// it with a row's Name.
        /// </summary>
        string _currentFolderPath;
        public string CurrentFolderPath
        {
            get { return _currentFolderPath; }
            set { _currentFolderPath = value; }
        }

        private DelegateCommand<Models.FunctionModule.FunctionChildModule.SpeakerPreset.DirectoryItem> _clickListBoxFile;
        public DelegateCommand<Models.FunctionModule.FunctionChildModule.SpeakerPreset.DirectoryItem> ClickListBoxFile =>
           _clickListBoxFile ?? (_clickListBoxFile = new DelegateCommand<Models.FunctionModule.FunctionChildModule.SpeakerPreset.DirectoryItem>(ExecuteClickListBoxFile));

        /// <summary>
        /// Folders visited in this dialog, with the root preset folder at the bottom. Back never
        /// pops below a single entry.
        /// </summary>
        private Stack<string> _folderHistory;
        string _currentPathDisplay;
        /// <summary>
        /// The folder as shown to the user, relative to the parent of SpkPresetPath (see
        /// CalculatePathDisplay).
        /// </summary>
        public string CurrentPathDisplay
        {
            get { return _currentPathDisplay; }
            set { SetProperty(ref _currentPathDisplay, value); }
        }
        private DelegateCommand _backCommand;
        public DelegateCommand BackCommand =>
            _backCommand ?? (_backCommand = new DelegateCommand(ExecuteBackCommand));


        /// <summary>
        /// Also run from ExecuteImportSpkPreset when its key is not "Win" and the dialog returns
        /// OK.
        /// </summary>
        private AsyncCommand _importSpkToDev;
        public AsyncCommand ImportSpkToDev =>
            _importSpkToDev ?? (_importSpkToDev = new AsyncCommand(ExecuteImportSpkToDev_Action));

        private AsyncCommand _exportSpkToWin;
        public AsyncCommand ExportSpkToWin =>
            _exportSpkToWin ?? (_exportSpkToWin = new AsyncCommand(ExecuteExportSpkToWin));

        /// <summary>
        /// The string parameter picks the action; only "PCRefresh" does anything.
        /// </summary>
        private AsyncCommand<string> _functionCommand;
        public AsyncCommand<string> FunctionCommand =>
            _functionCommand ?? (_functionCommand = new AsyncCommand<string>(Function_Action));
        bool _menuIsOpen = true;
        public bool MenuIsOpen
        {
            get { return _menuIsOpen; }
            set { _menuIsOpen = value; }
        }
        /// <summary>
        /// Selected-over-total text such as "(2/8)". It is rewritten after loading the device list
        /// and after a device delete.
        /// </summary>
        string _devPresetNum;
        public string DevPresetNum
        {
            get { return _devPresetNum; }
            set { SetProperty(ref _devPresetNum, value); }
        }
        /// <summary>
        /// Its setter raises no change notification. LoadFolderContent assigns it a count that
        /// includes folder rows as well as files.
        /// </summary>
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
        /// <summary>
        /// The parameter is the ListBoxItem whose name was edited, not the DirectoryItem itself.
        /// </summary>
        private DelegateCommand<object> _UpdateFileNameCommand;
        public DelegateCommand<object> UpdateFileNameCommand =>
            _UpdateFileNameCommand ?? (_UpdateFileNameCommand = new DelegateCommand<object>(FileNameUpdate));
        Type[] _types;
        /// <summary>
        /// The order matters. The channel map must exist before SpeakerStatusReset and the naming
        /// loop use it, and the collections must exist before LoadDeviceSpeakerPreset clears them.
        /// Device names load first, then the folder list.
        /// </summary>
        public override async void OnDialogOpened(IDialogParameters parameters)
        {
            _types = new Type[1] { Type.Missing.GetType() };
            // One row per speaker channel of the current device.
            _ChannelState = (CurMess?.Gain_Spk_List ?? new Dictionary<string, ProGain>()).Keys.ToDictionary(x => x, x => new SpeakerPreset_ChannelState());
            // CreateDirectory creates the preset folder if it is missing and returns its info
            // either way, so its full path is a folder that exists and becomes the bottom of the
            // history.
            CurrentFolderPath = Directory.CreateDirectory(SpkPresetPath).FullName;
            _folderHistory.Push(CurrentFolderPath);
            SpeakerPresetList = new ObservableCollection<SpeakerPresetList>();
            ChannelStatus = new ObservableCollection<SpeakerPreset_ChannelState>();
            SelectedItems = new ObservableCollection<SpeakerPreset_ChannelState>();
            WinFileList = new ObservableCollection<DirectoryItem>();
            SpeakerStatusReset();
            #region 初始化通道
            // Builds the short label OutNO from the key. "Chanel_3" gives "3", "Mix_1" gives "Mix
            // 1", and "Out_A" gives "Out A". A key containing both words takes the "Chanel"
            // branch.
            foreach (var item in _ChannelState.Keys)
            {
                string ChanelName = item;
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
                // GetValueOrDefault yields null for a channel with no name entry, and the
                // null-conditional yields null when the names map itself is absent.
                _ChannelState[item].Chanel_Name = CurMess.Spk_ChannelNames?.GetValueOrDefault(item);
                _ChannelState[item].ChannelName = item;
                _ChannelState[item].OutNO = ChanelName;
                ChannelStatus.Add(_ChannelState[item]);
            }
            #endregion

            await LoadDeviceSpeakerPreset();
            await LoadFolderContent(CurrentFolderPath);
        }
        #region 视图
        /// <summary>
        /// 扬声器预设初始化
        /// </summary>
        /// 
        private void SpeakerStatusReset()
        {
            // Blanks every row's preset name; the names shown on the device side are then filled
            // in again by ShowDevicePresetNames.
            foreach (var item in _ChannelState.Keys)
            {
                _ChannelState[item].PresetName = "";
            }

        }
        //删除扬声器预设
        private void DeleteAllDevSpkPreset()
        {
            // The selection is copied before it is cleared, so the blanking loop does not run over
            // a list that is changing. Each channel's name is cleared on the device; a channel
            // whose name doesn't reach the device keeps it.
            SelectedItems.ToList().ForEach(i =>
            {
                if (SendPresetName(CurMess, CurDevRel, i.ChannelName, ""))
                    i.PresetName = "";
            });
            // After the device writes, the selection is emptied, so the count shown afterwards
            // reads zero selected.
            SelectedItems?.Clear();
        }
        private void IsExpandDevChannel_Action()
        {
            // The setter raises no change notification, so the view sees the new value only when
            // it reads the property again.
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
            // A null sender ends the method quietly; the edited row is the item's Content.
            if ((ListBoxItem)sender == null) return;
            DirectoryItem file = (((ListBoxItem)sender)!).Content as DirectoryItem;
            // Nothing is renamed while the edit box is empty or still holds the current Name.
            if (string.IsNullOrEmpty(file.EditName) || String.Equals(file.Name, file.EditName)) return;
            // For example, "Hall" plus ".amPreset" gives "Hall.amPreset". LoadFolderContent never
            // sets FolderType on folder rows, so a renamed folder gets no extension.
            string newName = file.EditName + file.FolderType;
            // A name already present in SpeakerPresetList is refused with a message, and the edit
            // text is dropped.
            SpeakerPresetList sp = SpeakerPresetList.FirstOrDefault(p => p.PresetName == file.EditName);
            if (sp != null)
            {
                file.EditName = "";
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"Message","FileExist11"},
                }, (r) => { });
                return;
            }
            try
            {
                // The source is taken from CurrentFolderPath and the destination from the top of
                // _folderHistory. OpenFolder and Back keep these two the same folder.
                FileInfo info = new FileInfo(Path.Combine(CurrentFolderPath, file.Name));
                info.MoveTo(Path.Combine(_folderHistory.Peek().ToString(), newName));
                file.OldName = file.Name;
                file.Name = newName;
                file.EditName = "";
                file.Edit = false;
                // Keeps everything before the last dot. For example, "Hall.v2.amPreset" splits
                // into three parts, and the first two rejoin as "Hall.v2".
                string[] temp = file.Name.Split('.');
                int max = temp.Length;
                List<string> temp2 = temp.Take(max - 1).ToList();
                file.PresetNameaddFolderType = string.Join(".", temp2);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
            }
        }
        //新建文件夹
        private void AddFolder()
        {
            try
            {
                if (Directory.Exists(CurrentFolderPath))
                {
                    // The folder is always named "NewFolder"; if a folder of that name already
                    // exists, nothing is created.
                    string path = Path.Combine(CurrentFolderPath, "NewFolder");
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);

                        // 可选：将新创建的文件夹名称的 TextBox 设置为可见和聚焦，以便用户可以输入新名称
                        DirectoryItem directoryItem = WinFileList.FirstOrDefault(x => x.Name == Path.GetFileName(path));
                        if (directoryItem != null)
                        {
                            directoryItem.Edit = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
            }
        }
        #region 扬声器预设
        //删除所有文件
        private void DeleteAllWinSpkPreset()
        {
            // Passes every entry the current folder holds to File.Delete. Nothing in this method
            // catches a failure.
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
            // The selected row's Name is joined to the current folder. Only a path that exists as
            // a directory is entered, so selecting a file here does nothing.
            string folderPath = Path.Combine(CurrentFolderPath, folderItem.Name);
            if (Directory.Exists(folderPath))
            {
                _folderHistory.Push(folderPath);
                CurrentFolderPath = folderPath;
                CurrentPathDisplay = CalculatePathDisplay(CurrentFolderPath);
                // LoadFolderContent does all its work before its only await, which is on a
                // completed task, so the list is already filled when this call returns.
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
                // The old rows are dropped first, so a missing folder leaves the list empty.
                WinFileList.Clear();
                if (Directory.Exists(folderPath))
                {
                    string[] files = Directory.GetFiles(folderPath);
                    string[] directories = Directory.GetDirectories(folderPath);
                    // Folder rows carry no id, size or detail, and always read "Inactive".
                    foreach (var dir in directories)
                    {
                        DirectoryItem file = new DirectoryItem();
                        string dirName = Path.GetFileName(dir);
                        file.Name = dirName;
                        file.EditName = dirName;
                        file.PresetId = "";
                        file.PresetActiveStatus = "Inactive";
                        file.PresetDetail = null;
                        file.LastUpdateTime = null;
                        file.SpaceUsed = null;
                        file.PresetNameaddFolderType = dirName;
                        WinFileList.Add(file);

                        // After each folder row is added, the row whose name matches the selected
                        // item is put into edit mode.
                        DirectoryItem folderItem = WinSelectedItem;
                        DirectoryItem directoryItem = folderItem is null ? null : WinFileList.FirstOrDefault(x => x.Name == folderItem.Name);
                        if (directoryItem != null)
                        {
                            directoryItem.Edit = true;
                        }
                    }
                    foreach (var file in files)
                    {
                        DirectoryItem file_info = new DirectoryItem();
                        string fileName = Path.GetFileName(file);
                        var info = new FileInfo(file);
                        // Whole kilobytes, rounded down. For example, 1500 bytes gives "1KB", and
                        // any file under 1024 bytes gives "0KB".
                        string size = (info.Length / 1024).ToString() + "KB";
                        // Files ending in ".amfir" are not listed at all.
                        if (fileName.EndsWith(".amfir"))
                            continue;
                        try
                        {
                            file_info.Name = fileName;
                            file_info.PresetNameaddFolderType = fileName;
                            file_info.SpaceUsed = size;
                            // The file name without its last extension, e.g. "Hall" for
                            // "Hall.amPreset".
                            file_info.PresetId = Path.GetFileNameWithoutExtension(file);
                            string presetName = string.Empty;
                            string[] temp = fileName.Split('.');
                            int max = temp.Length;
                            // Only a file whose last dot part is exactly "amPreset" gets a preset
                            // name and a FolderType. Other files keep an empty PresetName, which
                            // is how PresetFileList leaves them out of the import list.
                            if (temp[max - 1] == "amPreset")
                            {
                                List<string> temp2 = temp.Take(max - 1).ToList();
                                presetName = string.Join(".", temp2);
                                // One more extension is stripped from the preset name only. For
                                // "Hall.v2.amPreset", PresetNameaddFolderType is "Hall.v2" while
                                // PresetName is "Hall".
                                presetName = RemovExtension(presetName);
                                file_info.PresetNameaddFolderType = string.Join(".", temp2);
                                file_info.FolderType = ".amPreset";
                            }
                            file_info.PresetName = presetName;
                            file_info.EditName = presetName;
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
                            LogHelper.WriteLog(ex.Message, ex);
                            continue;
                        }

                        WinFileList.Add(file_info);
                    }
                    // Counts folder rows and file rows together.
                    PCPresetNum = WinFileList.Count().ToString();
                }
                // The await is on a completed task, so this method runs synchronously from start
                // to end.
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
                // Any failure while reading the folder empties the list and shows the path
                // message.
                WinFileList.Clear();
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
            {
                {"Message","PathException6"},
            }, (r) => { });
            }

        }
        /// <summary>
        /// 加载扬声器预设
        /// </summary>
        /// <returns></returns>
        private async Task LoadDeviceSpeakerPreset()
        {
            // Clears the selection and the device preset list, then reads each channel's name from
            // the device model.
            SelectedItems?.Clear();
            SpeakerPresetList.Clear();
            ShowDevicePresetNames();

            // This shows the selected count over the speaker channel count. For example, 2
            // selected of 8 channels shows "(2/8)".
            DevPresetNum = $"({SelectedItems.Count}/{_ChannelState.Count})";
            await Task.CompletedTask;
        }
        #endregion

        #region Command
        /// <summary>
        /// Opens the create dialog; the file is written in that dialog's callback (see
        /// ShowCreateSpkPresetView).
        /// </summary>
        private void ExecuteCreateSpkPreset()
        {
            ShowCreateSpkPresetView();
        }
        private void ExecuteImportSpkPreset(string key)
        {
            var res = CheckDevice();
            // Nothing happens without a current device and at least one selected channel.
            if (res && SelectedItems is not null && SelectedItems.Count is not 0)
            {
                if (key == "Win")
                {
                    // The dialog lists the preset files of the current folder. On OK, its chosen
                    // names go to the batch import, which is started from the callback without
                    // being awaited.
                    _dialogService.ShowDialog("ImportSpkPresetView", new DialogParameters()
                {
                    {"typeParam","localfile" }, {"fileList", PresetFileList() }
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
                    // This branch offers only the selected file row's preset name, and on OK runs
                    // the single-file import command.
                    _dialogService.ShowDialog("ImportSpkPresetView", new DialogParameters()
                {
                    {"typeParam","USB" }, {"presetList", new SpeakerPresetList { PresetName = WinSelectedItem?.PresetName } }
                }, (r) =>
                {
                    if (r.Result == ButtonResult.OK)
                    {
                        ((System.Windows.Input.ICommand)ImportSpkToDev).Execute(null);
                    }
                });
                }

            }
        }
        //删除预设
        private void ExecuteDeleteSpkPreset()
        {
            // Two confirmations are needed: the message dialog and then the validate dialog. Any
            // result other than OK at either step stops the delete.
            _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
            {
                {"Message","SpkPresetDel"},
            }, (r) =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    _dialogService.ShowDialog("ValidateCancelView", new DialogParameters()
                {
                    {"Message","SpkPresetDel2"},
                }, async (r) =>
                {
                    if (r.Result != ButtonResult.OK) return;
                    // The device's preset lock refuses the delete.
                    if (!Mconsole.Commom.Helper.PresetLockHelper.GetLockState(CurMess, Enum_Channel_Type.Spk))
                        DeleteAllDevSpkPreset();
                    // Reads zero selected after DeleteAllDevSpkPreset has cleared the selection.
                    // When the lock blocked the delete, the old count remains.
                    DevPresetNum = $"({SelectedItems.Count}/{_ChannelState.Count})";
                });
                }
            });



        }
        //删除文件列表预设
        private void ExecuteDeleteWinSpkPreset(object sender)
        {
            try
            {
                // The sender is the view's list of selected rows. It is copied first, so a change
                // to the selection while the dialogs are open does not alter what gets deleted.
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
                    {"Message","SpkPresetDel"},
                }, (r) =>
                {
                    if (r.Result == ButtonResult.OK)
                    {
                        _dialogService.ShowDialog("ValidateCancelView", new DialogParameters()
                    {
                        {"Message","SpkPresetDel2"},
                    }, (r) =>
                    {
                        if (r.Result != ButtonResult.OK) return;
                        foreach (DirectoryItem file in collection)
                        {
                            // Only names whose last dot part is "amPreset" are deleted. For
                            // example, "Hall.amPreset" goes, while "Notes.txt" and names with no
                            // dot, which includes most folders, are kept.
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
                        // The list is rebuilt so deleted files disappear from it.
                        LoadFolderContent(CurrentFolderPath);
                    });
                    }
                });
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
            }
        }
        //更新满盘状态
        private void ExecuteUpdateSpkPreset()
        {
            // After two confirmations, every channel's name is blanked and then read again from
            // the device model.
            _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
            {
                {"Message","SpkPresetMsg" },
            }, (r) =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    _dialogService.ShowDialog("ValidateCancelView", new DialogParameters()
                {
                    {"Message","SpkPresetMsg2"},
                }, async (r) =>
                {
                    if (r.Result != ButtonResult.OK) return;
                    // The columns are read again from the names the device holds.
                    SpeakerStatusReset();
                    await LoadDeviceSpeakerPreset();
                });
                }
            });

        }
        /// <summary>The folder the dialog opens on: SpkPreset beside the program.</summary>
        public static string SpkPresetPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SpkPreset");

        /// <summary>
        /// Read from CSysMess on every access, so each call uses whichever device is current at
        /// that moment.
        /// </summary>
        public override DevMess CurMess => CSysMess.CurMess;
        public override DevRelatedInfo CurDevRel => CSysMess.CurDevRel;

        /// <summary>The import dialog's list: one row per preset file of the current folder, under its preset name.</summary>
        private SpeakerPresetList PresetFileList() => new SpeakerPresetList
        {
            ChannelList = new ObservableCollection<SpeakerPresetList>(WinFileList.Where(x => !string.IsNullOrEmpty(x.PresetName)).Select(x => new SpeakerPresetList { PresetName = x.EditName }))
        };

        /// <summary>A preset goes to or from a device only while one is current.</summary>
        private bool CheckDevice() => CurMess != null;

        /// <summary>The folder shown below the preset folder, e.g. "SpkPreset/Hall".</summary>
        private string CalculatePathDisplay(string path) => Path.GetRelativePath(Path.GetDirectoryName(SpkPresetPath), path);

        /// <summary>A name without its last extension ("a.b" gives "a").</summary>
        private string RemovExtension(string name) => Path.GetFileNameWithoutExtension(name);

        /// <summary>
        /// The preset file of the listed channels: their current speaker gain and delay blocks. With
        /// a folder as savePath (several presets), the file is written there under name.
        /// </summary>
        private async Task<(string, bool)> Config(List<SpeakerPreset_ChannelState> list, string savePath, string name, string password = null)
        {
            // With no device, or with a null row in the list, it returns (null, false), and
            // callers then write nothing.
            if (CurMess == null || list.Any(x => x == null)) return (null, false);
            // The fields of SpeakerPresetModel that a speaker preset carries, under its names.
            string data = JsonConvert.SerializeObject(SpkPresetFile(new SpeakerPresetFileType { FileType = "SpeakerPreset" },
                list.Select(x => new SpeakPresetChannel { ModuleName = x.ChannelName }).ToList(),
                list.Select(x => CurMess.Gain_Spk_List[x.ChannelName].Gain).ToList(),
                list.Select(x => CurMess.Delay_Spk_List[x.ChannelName].Delay).ToList(), password));
            // The file is written only when savePath is an existing folder. Only the file-name
            // part of name is used, so a full path passed as name still lands in savePath. When
            // savePath is a file path, only the JSON is returned.
            if (Directory.Exists(savePath))
                await File.WriteAllTextAsync(Path.Combine(savePath, Path.GetFileName(name)), data);
            return (data, true);
        }

        /// <summary>
        /// The JSON shape is FileType, Password and Presets, where Presets holds PresetChannels,
        /// Gains and Delay. PasswordAccepted and ImportPresetToDevice read back these same property
        /// names. The password is stored exactly as it was given.
        /// </summary>
        private static object SpkPresetFile(SpeakerPresetFileType type, List<SpeakPresetChannel> channels, List<Gain> gains, List<Delay> delays, string password)
            => new { FileType = type, Password = password, Presets = new { PresetChannels = channels, Gains = gains, Delay = delays } };

        /// <summary>
        /// A preset file created with a password imports only once the password dialog accepts
        /// it; a file that can't be read is left to the import, which reports it.
        /// </summary>
        private bool PasswordAccepted(DirectoryItem item)
        {
            string password;
            // Only the Password field is read. A file that cannot be read or parsed counts as
            // accepted here.
            try { password = JsonConvert.DeserializeAnonymousType(File.ReadAllText(Path.Combine(CurrentFolderPath, item.Name)), new { Password = "" }).Password; }
            catch (Exception) { return true; }
            if (string.IsNullOrEmpty(password)) return true;
            bool accepted = false;
            // Prism's ShowDialog is modal, so the callback has already set accepted by the time
            // the method returns. The dialog is given the stored password to compare against.
            _dialogService.ShowDialog("SpeakerPresetPassWordView", new DialogParameters { { "password", password } }, r => accepted = r.Result == ButtonResult.OK);
            return accepted;
        }

        /// <summary>Each channel shows the speaker preset name the device holds for it (blank while it holds none).</summary>
        private void ShowDevicePresetNames()
        {
            foreach (SpeakerPreset_ChannelState item in ChannelStatus)
            {
                byte[] name = CurMess?.SPEAKER_PRESET_NAME_List?.GetValueOrDefault(item.ChannelName)?.Spk_Preset_Name?.Name;
                // The block is zero padded, so the text is cut at the first NUL. For example,
                // "Hall" followed by 60 zero bytes shows as "Hall".
                item.PresetName = name == null ? "" : Encoding.UTF8.GetString(name).Split('\0')[0];
            }
        }

        /// <summary>
        /// Writes name into the channel's speaker preset name block of the device (64 bytes, zero
        /// padded) and sends the block on the device's link; false when the device has no such
        /// block for the channel or no link.
        /// </summary>
        private static bool SendPresetName(DevMess devMess, DevRelatedInfo devInfo, string channel, string name)
        {
            if (devMess?.SPEAKER_PRESET_NAME_List == null || !devMess.SPEAKER_PRESET_NAME_List.TryGetValue(channel, out ProSPEAKER_PRESET_NAME block))
                return false;
            byte[] text = (name ?? "").ToHexBytes();
            (block.Spk_Preset_Name ??= new SPEAKER_PRESET_NAME()).Name = new byte[64];
            Array.Copy(text, block.Spk_Preset_Name.Name, Math.Min(text.Length, 64));
            // The result of SendBlock becomes the method's result; DeleteAllDevSpkPreset uses it
            // to decide whether to blank the row.
            return DevOperateRelevantMethod.Instance.SendBlock(devInfo, block, CFunIndex.FUN_SPEAKER_PRESET_NAME_SET);
        }

        //打开选中文件
        private void ExecuteOpenSpkPreset()
        {
            // Acts on WinSelectedItem.
            OpenFolder();
        }
        private void ShowCreateSpkPresetView()
        {
            // The dialog receives all channel rows and returns the chosen Channels, PresetName and
            // PassWord. The file is named PresetName + ".amPreset" in the current folder, and the
            // list is then reloaded.
            _dialogService.ShowDialog("CreateSpkPresetView", new DialogParameters() { { "Mode", "Add" }, { "SelectedItems", ChannelStatus } }, async (r) =>
            {
                // The created preset is written as a file of the current folder.
                if (r.Result != ButtonResult.OK) return;
                await Config(r.Parameters.GetValue<List<SpeakerPreset_ChannelState>>("Channels"), CurrentFolderPath, r.Parameters.GetValue<string>("PresetName") + ".amPreset", r.Parameters.GetValue<string>("PassWord"));
                await PC_FileRefresh();
            });
        }
        //恢复命令
        private async Task ExecuteResetToDefault(string type)
        {
            // Only the exact string "Deveceice" does anything: it reloads the device side.
            if (type == "Deveceice")
            {
                await LoadDeviceSpeakerPreset();
            }
        }

        /// <summary>
        /// Scans the array in blocks of 256 bytes and returns the index of the first byte that is
        /// not 255; for example, 255, 255, 7 gives 2. It returns -1 when every byte is 255. It
        /// expects a length that is a multiple of 256.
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
            return -1; // No available ID
        }
        #endregion Command
        #region 文件操作
        /// <summary>
        /// 文件查询监管
        /// <returns></returns>
        private async Task PC_FileRefresh()
        {
            // Rebuilds the list of the folder now open.
            await LoadFolderContent(CurrentFolderPath);
        }
        #endregion
        #region 文件导入
        private async void ExecuteBackCommand()
        {
            // The root folder is never popped, so Back at the root does nothing.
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
            // With no device channel selected, a message is shown and nothing is exported.
            if (SelectedItems is null || SelectedItems.Count == 0)
            {
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"Message","NoOption" },
                }, async (r) => { });
                return;
            }
            if (SelectedItems.Count == 1)
            {

                // A single channel is exported to a file the user picks, named by default after
                // that channel's preset name.
                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = LanguageResources.Lookup?.Invoke("Amplifierpr_s_ms_");
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.FileName = SelectedItems.First().PresetName + ".amPreset";
                if (saveFileDialog.ShowDialog() == true)
                {
                    try
                    {
                        (string data, bool temp) = await Config(SelectedItems.ToList(), saveFileDialog.FileName, saveFileDialog.FileName);
                        if (temp)
                        {
                            saveFileDialog.FilterIndex = 2;
                            // FileMode.Create replaces any existing file at the chosen path.
                            using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                            {
                                using StreamWriter writer = new StreamWriter(fileStream);
                                writer.WriteLine(data);
                            }
                            _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                        {
                            {"Message","ImportSpkPreset4" }
                        }, async (r) => { });
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(ex.Message, ex);
                        _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"Message","ImportSpkPreset6" }
                    }, async (r) => { });
                    }
                }
            }
            // Several channels go into one file. Config gets the folder of the chosen path
            // together with the full name, so it writes the file itself. A single-channel export
            // has already finished by this point, so only one of the two branches runs.
            if (SelectedItems.Count > 1)
            {
                //操作文件夹
                var saveFileDialog = new Microsoft.Win32.SaveFileDialog
                {
                    Filter = LanguageResources.Lookup?.Invoke("Amplifierpr_s_ms_"),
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
                            {"Message","ExportSpkPreSuccess" }
                        }, (r) => { });
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(ex.Message, ex);
                        _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"Message","ExportSpkPreFail" }
                    }, (r) => { });
                    }
                }
            }
            await Task.CompletedTask;
        }
        private void ExportSpkToWin_Action(string savePath)
        {
            // Does nothing while the root preset folder is open.
            if (CurrentFolderPath == SpkPresetPath)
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
                        {"Message","NoOption" },
                    }, async (r) => { });
                    return;
                }
                // Exactly one row is listed: the channel whose key equals the selected file's
                // PresetId. When none matches, the row is null, Config returns false, and nothing
                // is written.
                SpeakerPreset_ChannelState selectItem = ChannelStatus.FirstOrDefault(i => i.ChannelName == WinSelectedItem.PresetId);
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
                    // Creates or overwrites the file at savePath with the JSON.
                    StreamWriter sr = File.CreateText(savePath);
                    sr.WriteLine(data);
                    sr.Close();
                    _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                    {
                        {"Message","ImportSpkPreset4" }
                    }, async (r) => { });
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"Message","ImportSpkPreset6" }
                }, async (r) => { });
            }
        }
        //将文件导入设备
        private async Task ExecuteImportSpkToDev_Action()
        {
            // File.Exists is given only the bare file name, so it checks relative to the process's
            // working directory, not CurrentFolderPath. If a file is found there, the import stops
            // with a message.
            if (File.Exists(WinSelectedItem.Name))
            {
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"Message","FileExist12" },
                }, async (r) => { });
                return;
            }
            ExecuteImportSpkToDev();
            await Task.CompletedTask;
        }
        private void ExecuteImportSpkToDev()
        {
            // A file with a password is imported only after the password dialog accepts it.
            if (PasswordAccepted(WinSelectedItem))
                ImportPresetToDevice(WinSelectedItem, CurMess, CurDevRel);
        }
        private async Task BatchImportPresetPCToDevice_MC(List<PresetItemModel> SelectedList)
        {
            string tempName = "";
            try
            {
                // Files are imported one at a time, in the order they were chosen.
                foreach (var item in SelectedList)
                {
                    // The chosen name is matched to its row by EditName, and that row becomes the
                    // selected file for the password check and the import.
                    WinSelectedItem = WinFileList.FirstOrDefault(i => i.EditName == item.ProjectName);
                    // Used only in the error message; it is the text before the first dot, e.g.
                    // "Hall" for "Hall.v2.amPreset".
                    tempName = WinSelectedItem.Name.Split('.')[0];
                    (DevMess model, DevRelatedInfo devInfo) = (CurMess, CurDevRel);
                    if (!PasswordAccepted(WinSelectedItem))
                        continue;
                    // The device writes run on the thread pool, but each one is awaited before the
                    // next file begins.
                    await Task.Factory.StartNew(() => { ImportPresetToDevice(WinSelectedItem, model, devInfo); });
                }
                // Reloads the root preset folder, whichever folder was open before.
                await LoadFolderContent(SpkPresetPath);
                _dialogService.ShowDialog("DialogOnlyMessageView", new DialogParameters()
                {
                    {"Message","SpkPresetImportSucc"},
                }, (r) => { });
            }
            catch (Exception ex)
            {
                // Any exception ends the batch, and files after the failing one are not imported.
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"Message",$"{"File3".Replace("{filename}",tempName)}" },
                }, (r) => { });
                LogHelper.WriteLog(ex.Message, ex);
            }
        }
        //导入预设到设备
        private void ImportPresetToDevice(DirectoryItem selectItem, DevMess devMess, DevRelatedInfo devInfo)
        {
            try
            {
                // The device's preset lock refuses the import.
                if (Mconsole.Commom.Helper.PresetLockHelper.GetLockState(devMess, Enum_Channel_Type.Spk))
                    throw new InvalidOperationException(UIText.PatchWriteProtected);
                // Only the Presets part of the file is read; FileType and Password are ignored at
                // this point.
                var jsonfile = JsonConvert.DeserializeAnonymousType(File.ReadAllText(Path.Combine(CurrentFolderPath, selectItem.Name)), new { Presets = new { PresetChannels = new List<SpeakPresetChannel>(), Gains = new List<Gain>(), Delay = new List<Delay>() } });
                // Each channel of the file takes the file's gain and delay, sent on the device's link.
                for (int i = 0; i < jsonfile.Presets.PresetChannels.Count; i++)
                {
                    string key = jsonfile.Presets.PresetChannels[i].ModuleName;
                    // Entry i of Gains and Delay belongs to channel i. A channel the device lacks
                    // is skipped for that block. Its preset name is still attempted, and
                    // SendPresetName returns false when the device has no name block for it.
                    if (devMess.Gain_Spk_List.TryGetValue(key, out ProGain gain))
                    {
                        gain.Gain = jsonfile.Presets.Gains[i];
                        DevOperateRelevantMethod.Instance.SendGain(devInfo, gain);
                    }
                    if (devMess.Delay_Spk_List.TryGetValue(key, out ProDelay delay))
                    {
                        delay.Delay = jsonfile.Presets.Delay[i];
                        DevOperateRelevantMethod.Instance.SendDelay(devInfo, delay);
                    }
                    SendPresetName(devMess, devInfo, key, selectItem.PresetName);
                }
                // Rereads every channel's name from the device model, so the rows now show the
                // imported preset name.
                ShowDevicePresetNames();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
                _dialogService.ShowDialog("DialogOnlyConfirmView", new DialogParameters()
                {
                    {"Message","ImportSpkPreset2" },
                }, (r) => { });
            }
        }
        /// </summary>
        private void RefreshDevPresetNum(DevMess devMess)
        {
            // The same selected-over-total text as in LoadDeviceSpeakerPreset.
            DevPresetNum = $"({SelectedItems.Count}/{_ChannelState.Count})";
        }
        private void RefreshPCPresetNum()
        {
            // Counts folder rows and file rows alike.
            PCPresetNum = WinFileList.Count().ToString();
        }
        //把要删除的文件找出来，转化成bit
        private int CountBits(byte[] bytes)
        {
            // The total number of set bits across all the bytes. For example, 0x03 and 0x80 give 2
            // + 1 = 3.
            return bytes.Sum(b => CountOnesInByte(b));
        }
        //计算单字节有多少位上为1
        private int CountOnesInByte(byte b)
        {
            // Adds the lowest bit and then shifts right until the value reaches zero, so the loop
            // runs at most eight times. For example, 6 (binary 110) adds 0, then 1, then 1, giving
            // 2.
            int count = 0;
            while (b > 0)
            {
                count += b & 1;
                b >>= 1;
            }
            return count;
        }
        #endregion
    }
}
