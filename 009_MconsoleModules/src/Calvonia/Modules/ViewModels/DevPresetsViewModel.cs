/*
 * Manages twelve preset slots, each shown as a ColorItem in Preset, and lets the user save, run,
 * delete, lock, sync, import and export presets across the device, a local database and files.
 * Every command works on the slot at Index and reads or writes shared static state:
 * DevPresetOperated.CacheDev, DevConfig.Current.DevPresets and DevCache.Instance.DevDataCache.
 * Most commands finish by calling UpdatePresetState, which rebuilds all twelve items from that
 * state. Long operations publish true and later false on the aggregator's PubSubEvent<bool>.
 * Package import and export branch on the binding mode: File mode works on local files directly,
 * while Web mode first sends a request to the API. OnDialogOpened subscribes to the string update
 * event, and OnDialogClosed removes that subscription.
 */
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Modules.ViewModels;
using Mconsole.Commom.Interface;
using Calvonia.Controls.Crl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Calvonia.Commom;
using Prism.Services.Dialogs;

namespace Calvonia.Modules.ViewModels
{

    /// <summary>
    /// Dialog view model built on WinViewModelBase; it overrides the dialog open and close hooks,
    /// and every bindable property goes through SetProperty so the view is notified on change.
    /// </summary>
    public class DevPresetsViewModel : WinViewModelBase
    {
        #region 依赖注入
        /// <summary>
        /// Shows the modal dialogs used here; Prism's ShowDialog runs its callback when the dialog
        /// closes, before the call returns. The pattern of assigning confirm in a callback and
        /// testing it on the next line relies on this.
        /// </summary>
        private readonly IDialogService _dialogService;
        private IDialogWindow _loadingDialogWindow;
        /// <summary>
        /// Carries the string update event, the bool event published around long work, the one-shot
        /// progress tuple used when a preset runs, the parameterless event that follows a clear,
        /// and the DialogInfo requests that Web-mode code uses to open dialogs.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Supplies FilePath for package import and export, and is cast to PresentImportDev_DB for
        /// reset, insert, lookup and delete of stored curves.
        /// </summary>
        private readonly IDataAccess<DevOperate.PresentImportDev_DB> _presentImportDataAccess;
        /// <summary>
        /// Device preset operator; several methods cast it to the concrete DevPresetOperated to
        /// reach Get and Exec. Its runtime class name is the key that
        /// DataReceive_PresetUpdateEvennt matches.
        /// </summary>
        private IDevPresetOperated _devPresetOperated;
        /// <summary>
        /// IsLogin must be true for any package import or export to count as successful; the object
        /// also feeds GetLimitedFunction and the field handlers used for single-preset files.
        /// </summary>
        private readonly ICustomerVerify _verify;
        private ObservableCollection<ColorItem> _preset;
        private bool _isenabled;
        private DelegateCommand _selectionChanged;
        /// <summary>
        /// Held as object for binding, but every command casts it to ColorItem, so it has to hold
        /// one of the Preset items.
        /// </summary>
        private object _selecteditem;
        /// <summary>
        /// Visible only while the selected slot is locked; set together with IsEnabled in
        /// UpdatePresetState.
        /// </summary>
        private Visibility _presetlockvisibility;
        /// <summary>
        /// Slot number from 0 to 11, shared by every command as the position in Preset, DevPresets,
        /// the DevCache arrays and the CacheDev arrays.
        /// </summary>
        private int _index;
        private DelegateCommand _savepreset;
        private DelegateCommand _invokePreset;
        private DelegateCommand _clearPreset;
        private DelegateCommand _deletePreset;
        private DelegateCommand _setDevPreset;
        private DelegateCommand _lockPreset;
        private DelegateCommand _unlockPreset;
        private DelegateCommand _importPreset;
        private DelegateCommand _exportPreset;
        private DelegateCommand _importPresetPack;
        private DelegateCommand _exportPresetPack;




        /// <summary>
        /// 构造函数
        /// </summary>
        public DevPresetsViewModel(IDialogService dialogService,
             IEventAggregator eventAggregator,
             IDataAccess<DevOperate.PresentImportDev_DB> PresentImportDataAccess, IDevPresetOperated devPresetOperated, ICustomerVerify verify)
        {
            _dialogService = dialogService;
            _eventAggregator = eventAggregator;
            _presentImportDataAccess = PresentImportDataAccess;
            _devPresetOperated = devPresetOperated;
            _verify = verify;
            // Creates exactly twelve items, with Index 0 to 11. UpdatePresetState loops i < 12 and
            // indexes Preset[i], so this count must match. The colours given here last only until
            // the first UpdatePresetState, which replaces every Color from DevPresets.
            Preset = new ObservableCollection<ColorItem>()
            {
                 new ColorItem { Index=0,  Color = "#FF003f76" },                                              
                    new ColorItem { Index=1,  Color = "#FF00adee" },
                    new ColorItem { Index=2,  Color = "#FF00609C" },
                    new ColorItem { Index=3,  Color = "#FFF39C12" },
                    new ColorItem { Index=4,  Color = "#FFD35400" },
                    new ColorItem{ Index=5, Color = "#FFF40C3F" },
                    new ColorItem{ Index=6,Color = "#FF9B59B6" },
                    new ColorItem{ Index=7, Color= "#FF865DA7" },
                    new ColorItem{ Index=8, Color="#FF2ADE34" },
                    new ColorItem{ Index=9, Color="#FF16A085" },
                    new ColorItem { Index=10,Color = "#FF00FF55" },
                    new ColorItem { Index=11,Color= "#FFAD004C" }
            };
        }
        #endregion

        #region  属性

        #region  自定义预置串口ListBox
        /// <summary>
        /// 自定义串口ListBox
        /// </summary>
        public ObservableCollection<ColorItem> Preset
        {
            get => _preset;
            // Replacing the collection raises change notification; Loaded and UpdatePresetState
            // index into it, so any new collection must still hold twelve items in slot order.
            set => SetProperty(ref _preset, value);
        }
        #endregion

        #region IsEnabled
        /// <summary>
        /// IsEnabled是否可用
        /// </summary>
        public bool IsEnabled
        {
            // Written only by UpdatePresetState: false while the selected slot is locked, true
            // otherwise.
            set => SetProperty(ref _isenabled, value);
            get => _isenabled;
        }
        #endregion

        #region 串口选项切换command
        /// <summary>
        /// 串口选项切换command
        /// </summary>
        public DelegateCommand SelectionChanged => _selectionChanged
            ?? (_selectionChanged = new DelegateCommand(ExecuteSelectionChanged));
        #endregion

        #region 当前状态
        /// <summary>
        /// 当前状态
        /// </summary>
        public object SelectedItem
        {
            // Loaded sets this to Preset[0], and UpdatePresetState resets it to Preset[Index] on
            // every refresh, so a selection change is realigned with Index each time.
            set => SetProperty(ref _selecteditem, value);
            get => _selecteditem;
        }

        #endregion

        #region  按钮锁定状态
        /// <summary>
        /// 按钮锁定状态
        /// </summary>
        public Visibility PresetLockVisibility
        {
            // Visible when the selected item is locked and Collapsed otherwise; the view reads it
            // to show the lock state.
            set => SetProperty(ref _presetlockvisibility, value);
            get => _presetlockvisibility;
        }
        #endregion  

        #region 预置通道状态
        /// <summary>
        /// 预置通道状态
        /// </summary>
        public int Index
        {
            // Nothing in this class clamps the value; UpdatePresetState reads Preset[Index], so it
            // has to stay within 0 to 11.
            set => SetProperty(ref _index, value);
            get => _index;
        }
        #endregion

        #region  预置通道保存command
        /// <summary>
        /// Each command is created the first time it is read and cached in its field, so the view
        /// always binds to the same instance.
        /// </summary>
        public DelegateCommand SavePreset => _savepreset ?? (_savepreset = new DelegateCommand(ExecuteSavePreset));
        #endregion

        #region  预置通道执行command
        /// <summary>
        /// The async lambda becomes an async void delegate, so Execute returns at the first await
        /// and the rest runs later. An exception escapes to the synchronization context rather than
        /// to the caller.
        /// </summary>
        public DelegateCommand InvokePreset => _invokePreset ?? (_invokePreset = new DelegateCommand(async () => await ExecuteInvokePreset()));
        #endregion

        #region  预置通道清空command
        public DelegateCommand ClearPreset => _clearPreset ?? (_clearPreset = new DelegateCommand(ExecuteClearPreset));
        #endregion

        #region  预置通道删除command
        public DelegateCommand DeletePreset => _deletePreset ?? (_deletePreset = new DelegateCommand(ExecuteDeletePreset));
        #endregion

        #region  预置通道同步command
        public DelegateCommand SetDevPreset => _setDevPreset ?? (_setDevPreset = new DelegateCommand(ExecuteSetDevPreset));
        #endregion  

        #region 预置通道锁定command
        public DelegateCommand LockPreset => _lockPreset ?? (_lockPreset = new DelegateCommand(ExecuteLockPreset));
        #endregion

        #region 预置通道解锁command
        public DelegateCommand UnLockPreset => _unlockPreset ?? (_unlockPreset = new DelegateCommand(ExecuteUnLockPreset));
        #endregion

        #region  预置通道导入command
        /// <summary>
        /// Single-preset import and export run their whole body, dialogs included, inside
        /// TaskX.OnUI.
        /// </summary>
        public DelegateCommand ImportPreset => _importPreset ?? (_importPreset = new DelegateCommand(async () => await ExecuteImportPreset()));
        #endregion

        #region  预置通道导出command
        public DelegateCommand ExportPreset => _exportPreset ?? (_exportPreset = new DelegateCommand(async () => await ExecuteExportPreset()));
        #endregion  

        #region  预置通道导入command
        /// <summary>
        /// Imports a whole package through ExecuteImportPreserPack; the property name is spelled as
        /// it stands and the view binds to that name.
        /// </summary>
        public DelegateCommand ImportPreserPack => _importPresetPack ?? (_importPresetPack = new DelegateCommand(async () => await ExecuteImportPreserPack()));
        #endregion

        #region  预置通道导出command
        /// <summary>
        /// Exports the whole package through ExecuteExportPresetPack, which picks File or Web
        /// handling by binding mode.
        /// </summary>
        public DelegateCommand ExportPresetPack => _exportPresetPack ?? (_exportPresetPack = new DelegateCommand(async () => await ExecuteExportPresetPack()));
        #endregion

        #endregion

        #region 窗口打开
        /// <summary>
        /// 窗口打开
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            base.OnDialogOpened(parameters);
            // ThreadOption.UIThread makes the handler, which rewrites bound items, run on the UI
            // thread whatever thread publishes. OnDialogClosed unsubscribes this same delegate.
            _eventAggregator.GetEvent<PubSubEvent<string>>().Subscribe(DataReceive_PresetUpdateEvennt, ThreadOption.UIThread);
            // Loaded only selects the first item and reads no device state, so the items keep
            // their constructor values until an update event or a command calls UpdatePresetState.
            Loaded();
        }
        #endregion

        #region 订阅自定义预置串口更新事件
        /// <summary>
        /// 订阅自定义预置串口更新事件
        /// </summary>
        private void DataReceive_PresetUpdateEvennt(string device)
        {
            // Compares the event payload with the runtime class name of the injected operator. For
            // example, an instance of DevPresetOperated reacts only to the exact string
            // "DevPresetOperated". The comparison is ordinal and case-sensitive, and a null
            // payload throws NullReferenceException.
            if (device.Equals(_devPresetOperated.GetType().Name))
                UpdatePresetState();
        }
        #endregion

        #region 窗口关闭
        /// <summary>
        /// 窗口关闭
        /// </summary>
        public override void OnDialogClosed()
        {
            base.OnDialogClosed();
            // Removes the handler added in OnDialogOpened, so a closed dialog stops refreshing on
            // update events.
            _eventAggregator.GetEvent<PubSubEvent<string>>().Unsubscribe(DataReceive_PresetUpdateEvennt);
        }
        #endregion

        #region 获取预置信息
        /// <summary>
        /// 获取预置信息
        /// </summary>
        private void Loaded() => SelectedItem = Preset[0];

        #endregion

        #region 获取预置串口颜色
        /// <summary>
        /// 获取预置串口颜色
        /// </summary>
        private Brush GetRectBrush(uint index)
        {
            // Maps the stored DevPresets value for the slot to a brush. Values 1 to 9 each get a
            // fixed colour. Any other value, including the 0 that delete writes, falls to the grey
            // default RGB 189,195,199, whose brush text is "#FFBDC3C7", the literal that
            // ExecuteSetDevPreset and ResetItemColor use. The index must be within DevPresets.
            switch (DevOperate.DevConfig.Current.DevPresets[index])
            {
                case 1: return new SolidColorBrush(Color.FromRgb(0, 160, 233));
                case 2: return new SolidColorBrush(Color.FromRgb(39, 174, 96));
                case 3: return new SolidColorBrush(Color.FromRgb(243, 156, 18));
                case 4: return new SolidColorBrush(Color.FromRgb(211, 84, 0));
                case 5: return new SolidColorBrush(Color.FromRgb(231, 76, 60));
                case 6: return new SolidColorBrush(Color.FromRgb(155, 89, 182));
                case 7: return new SolidColorBrush(Color.FromRgb(142, 68, 173));
                case 8: return new SolidColorBrush(Color.FromRgb(61, 174, 176));
                case 9: return new SolidColorBrush(Color.FromRgb(22, 160, 133));
                default: return new SolidColorBrush(Color.FromRgb(189, 195, 199));
            }
        }
        #endregion

        #region 切换预置类型  
        /// <summary>
        /// 切换预置类型  
        /// </summary>
        private void ExecuteSelectionChanged() => UpdatePresetState();

        #endregion

        #region 预置通道保存
        /// <summary>
        /// 预置通道保存
        /// </summary>
        private void ExecuteSavePreset()
        {
            DialogParameters dialogParameters = new DialogParameters
            {
                {"Title","保存"},
                {"Message","请输入预置名称"},
                {"MidStr",(SelectedItem as ColorItem).Name??String.Empty},
                {"MidEnable",true.ToString()},
                {"CanselVis",true.ToString()},
                {"CanselStr","取消"},
            };
            // In SetPresetsDialog the middle button reports Abort, and this code treats it as the
            // confirm button; any other result leaves the slot unchanged.
            _dialogService.ShowDialog("SetPresetsDialog", dialogParameters, r =>
            {
                if (r.Result == ButtonResult.Abort)
                {
                    // The name typed in the dialog comes back under the parameter key "injection".
                    string name = r.Parameters.GetValue<string>("injection");
                    DevPresetOperated devPresetOperated = _devPresetOperated as DevPresetOperated;
                    // The cache info is dereferenced without a check, so the operator must really
                    // be a DevPresetOperated here. CurIndex and CacheName are set to this slot and
                    // name before Save receives the info.
                    DevCacheInfo cacheinfo = devPresetOperated?.Get();
                    cacheinfo.CurIndex = Index;
                    cacheinfo.CacheName = name;
                    _devPresetOperated.Save(cacheinfo);
                    (SelectedItem as ColorItem).Name = name;
                    (SelectedItem as ColorItem).State = true;
                    // The refresh reassigns Name and State on every item from CacheDev, so the
                    // values shown afterwards are whatever Save left in that shared cache.
                    UpdatePresetState();
                }
            });

        }
        /// <summary>
        /// 保存预置
        /// </summary>
        private void SavePresetMethod(string name, int Index)
        {
            // Same steps as the save dialog callback, with the name and slot passed in; both
            // import paths call it after the name prompt. The Index parameter hides the property
            // here, so CurIndex comes from the argument, while SelectedItem still decides which
            // ColorItem is renamed.
            DevPresetOperated devPresetOperated = _devPresetOperated as DevPresetOperated;
            DevCacheInfo cacheinfo = devPresetOperated?.Get();
            cacheinfo.CurIndex = Index;
            cacheinfo.CacheName = name;
            _devPresetOperated.Save(cacheinfo);
            (SelectedItem as ColorItem).Name = name;
            (SelectedItem as ColorItem).State = true;
            UpdatePresetState();
        }
        #endregion

        #region 预置通道执行
        /// <summary>
        /// 预置通道执行
        /// </summary>
        private async Task ExecuteInvokePreset()
        {
            DialogParameters dialogParameters = new DialogParameters
            {
                  { "Title","警告" },
                  { "Message", "确认执行该预置通道？" },
                  { "MidStr", "确认" },
                  { "MidEnable" ,true.ToString()},
                  { "CanselVis" ,true.ToString()},
                  { "CanselStr" ,"取消"},
            };
            // Awaits the confirmation; only the middle button, reporting Abort, goes on to run the
            // preset.
            ButtonResult? result = await _dialogService.ShowDialogAsync("TwoButtonDialog30WithoutLogo", dialogParameters);
            if (result == ButtonResult.Abort)
            {
                SubscriptionToken token = null;
                // The one-shot progress listener is registered before the device is invoked, so
                // the first report cannot be missed. token is declared first so the handler can
                // unsubscribe itself with it. keepSubscriberReferenceAlive true holds the lambda
                // until that first tuple arrives, and PublisherThread runs it on whatever thread
                // publishes.
                token = _eventAggregator.GetEvent<PubSubEvent<Tuple<double, double, bool>>>().Subscribe(process =>
                {
                    _eventAggregator.GetEvent<PubSubEvent<Tuple<double, double, bool>>>().Unsubscribe(token);
                    PresetExecuteProcess(process.Item1, process.Item2, process.Item3);
                }, ThreadOption.PublisherThread, true);
                // Publishes true; PresetExecuteProcess publishes the matching false when the first
                // progress tuple comes back.
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(true);
                await Task.Delay(0);
                // Asks the operator to run the preset in the current slot; completion is reported
                // only through the progress subscription above.
                _devPresetOperated.Invoke(Index);
            }
        }

        /// <summary>
        /// Ignores the value, max and result fields; receiving any tuple ends the busy state by
        /// publishing false.
        /// </summary>
        private void PresetExecuteProcess(double value, double max, bool result)
        {
            _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
        }
        private void DevExecutePresetTimeOut()
        {
            _loadingDialogWindow = null;
            _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
        }
        #endregion 

        #region 预置通道导出打包
        /// <summary>
        /// 预置通道导出
        /// </summary>
        private async Task ExecuteExportPresetPack()
        {
            // confirm starts as None and is set by the modal dialog's callback before ShowDialog
            // returns; only OK continues, and every other result ends the method silently.
            ButtonResult confirm = ButtonResult.None;
            _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                              { "Message", "是否确认导出成示例光学专有文件？" }}, r => confirm = r.Result);
            if (confirm == ButtonResult.OK)
            {
                #region 打开文件夹选择对话框
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    InitialDirectory = Utilities.GetStringFormRes("DevCurveAvgDataExportDirectory")
                };
                // True is published around the save file dialog and false right after it. False is
                // published again on each exit path below.
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(true);
                await Task.Delay(100);
                System.Windows.Forms.DialogResult rs = saveFileDialog.ShowDialog();
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                if (rs != System.Windows.Forms.DialogResult.OK)
                {
                    _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                    return;
                }
                // Only the folder of the chosen file is used; the file name comes from the
                // PresetPackNameX resource. For example, choosing C:\Data\x.txt gives the path
                // C:\Data\ + PresetPackNameX + ".db".
                string folder = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
                string presetpack = Utilities.GetStringFormRes("PresetPackNameX");
                string presetpackpath = folder + "\\" + presetpack + ".db";
                // If a file with that name exists, the user is asked to overwrite it. Any answer
                // but OK keeps the file and stops, and OK deletes the file before exporting.
                bool ex = await TaskX.OnUI(() => System.IO.File.Exists(presetpackpath));
                if (ex)
                {
                    _dialogService.ShowDialog("AcceptCancelDialog", new DialogParameters()
                    {
                        { "Message", "文件已存在，是否覆盖？" }
                    }, r => confirm = r.Result);
                    if (confirm != ButtonResult.OK)
                    {
                        await Task.Delay(100);
                        _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                        return;
                    }
                    await TaskX.OnUI(() => System.IO.File.Delete(presetpackpath));
                }
                #endregion 
                bool exportResult;
                // BindingMode chooses the transport: File exports locally here, and any other mode
                // goes to Web_ExportPresetPack. That method receives the folder as its path and
                // shows its own result dialogs, hence the early return.
                if (Application.Current.BindingEngine.BindingMode == BindingModeType.File)
                {
                    // ExportPackage runs first, and IsLogin is read only when it returns true;
                    // both must hold for the success dialog.
                    exportResult = await TaskX.OnUI(()
                       => _devPresetOperated.ExportPackage(folder, _presentImportDataAccess.FilePath)
                       && _verify.IsLogin);
                }
                else//Web
                {
                    await Web_ExportPresetPack(folder);
                    return;
                }
                if (exportResult)
                {
                    _dialogService.ShowDialog("ThreeButtonDialog", new DialogParameters() {
                                              { "Message", "设备预置信息导出成功" },
                                              { "CanselVis", false.ToString() },
                                              { "OkStr", "取消" },
                                              { "MidVis",true.ToString() },
                                              { "MidStr","打开目录" },
                                          }, r => {
                                              // The middle button reports Abort and opens Explorer
                                              // on the folder. GetDirectoryName of the folder plus
                                              // a trailing backslash yields the folder itself, so
                                              // C:\Data becomes C:\Data\ and then C:\Data again.
                                              if (r.Result == ButtonResult.Abort)
                                              {
                                                  System.Diagnostics.Process.Start("explorer.exe",
                                                   $"\"{System.IO.Path.GetDirectoryName(folder + "\\")}\"");
                                              }
                                          });
                }
                else
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                              { "Message", "设备预置信息导出失败" },
                                              { "CanselVis" , false.ToString() },
                                              { "OkStr", "确认" },
                                          }, r => { });
            }

        }
        #endregion

        #region 预置通道导入打包
        /// <summary>
        /// 预置通道导入
        /// </summary>
        private async Task ExecuteImportPreserPack()
        {
            ButtonResult confirm = ButtonResult.None;
            _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                      { "Message", "是否确认导入示例光学专有文件？" }
                                                  }, r => confirm = r.Result);
            // Only an explicit Cancel stops here; OK, None or any other result goes on to the file
            // picker.
            if (confirm == ButtonResult.Cancel)
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
            else
            {
                System.Windows.Forms.OpenFileDialog openFil = new System.Windows.Forms.OpenFileDialog()
                {
                    Filter = $"示例光学通道包(*{Utilities.GetStringFormRes("PackageExtension")})|*{Utilities.GetStringFormRes("PackageExtension")}"
                };
                if (openFil.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                string path = openFil.FileName;
                bool result;
                #region 预览，确定文件格式

                // The file is checked on the UI thread. A non-package file is rejected only in
                // File mode, because the assignment inside the condition sets result to true in
                // Web mode and lets the file through.
                bool isPackage = await TaskX.OnUI(() => PackageX.IsPackageFile(path));
                if (!isPackage && !(result = Application.Current.BindingEngine.BindingMode == BindingModeType.Web) )
                {
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                  { "Message","文件格式错误" } }, r => { });
                    return;
                }
                #endregion 
                // File mode imports the package into the database file at FilePath; success needs
                // both ImportPackage and IsLogin, with IsLogin read only if the import succeeds.
                if (Application.Current.BindingEngine.BindingMode == BindingModeType.File)
                {
                    result = await TaskX.OnUI(()
                                      => _devPresetOperated.ImportPackage(path, _presentImportDataAccess.FilePath)
                                      && _verify.IsLogin);
                }
                else//Web
                {
                    await Web_ImportPreserPack(path);
                    return;
                }
                // A successful import reloads the operator's preset data with Load before the
                // outcome dialog is shown.
                if (result)
                    _devPresetOperated.Load();
                _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                        { "Message", result ? "导入 成功" : "导入 失败" },
                        { "CanselVis",false.ToString() },
                        { "OkStr", "确认" },
                    }, r => { });
                // Because ShowDialog is modal, false is published only after the user closes the
                // outcome dialog.
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
            }
        }
        #endregion

        #region 预置通道导出
        /// <summary>
        /// 预置通道导出
        /// </summary>
        private async Task ExecuteExportPreset()
        {
            await TaskX.OnUI(() =>
            {
                #region 打开文件夹选择对话框
                // Suggested name, extension, start folder and filter all come from resources;
                // cancelling ends the export with nothing written.
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    FileName = Utilities.GetStringFormRes("PresetNameX"),
                    DefaultExt = Utilities.GetStringFormRes("PresetExtension"),
                    InitialDirectory = Utilities.GetStringFormRes("DevCfgFileDirectory"),
                    Filter = $"设备配置(*{Utilities.GetStringFormRes("PresetExtension")})|*{Utilities.GetStringFormRes("PresetExtension")}"
                };
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                #endregion

                // Built from the slot at Index: the file name without extension, curve data,
                // exposure time, the middle element of the spectral axis and the device ID. The
                // middle element is array[Length / 2], so 5 points give element 2 and 4 points
                // also give element 2. Data or SpectralCenterValue is null when the slot has no
                // curve or no double[] axis.
                DevConfigPresents devConfigPresents = new DevConfigPresents() {
                    Name = System.IO.Path.GetFileNameWithoutExtension(saveFileDialog.FileName),
                    Describe = $"{(SelectedItem as ColorItem).Name}  创建于 {DateTime.Now.ToString("yyyy/M/d_HH:mm:ss")}",
                    DateTime = DateTime.Now.ToString("yyyy/M/d_HH:mm:ss"),
                    Data = DevCache.Instance.DevDataCache.Curve[Index]?.Item1,
                    ExposureTime = DevCache.Instance.DevDataCache.ExposureTime[Index],
                    SpectralCenterValue = DevCache.Instance.DevDataCache.SpectralXAxis[Index] is double[] array ? array[array.Length / 2] : null,
                    Identifier = DevOperate.DevConfig.Current.DevUniqueID,
                };

                // GetLimitedFunction checks the export function against every property key. Any
                // non-empty answer names restricted items and blocks the export with an
                // unavailable message.
                string limitResult = _verify.GetLimitedFunction(Utilities.GetStringFormRes("FunctionExport"), DevConfigPresents.PropertyDic.Keys);
                if (!string.IsNullOrEmpty(limitResult))
                {
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                       { "Message", $"{limitResult}不可用" },
                                                       { "CanselVis" ,false.ToString() },
                                                 }, r => { });
                    return;
                }
                // Serialization through the export handler returns error text, empty on success;
                // non-empty text is shown and stops the export. The file written below is the JSON
                // of devConfigPresents, not this returned string.
                string result = Utilities.SerializeParseEnumerator(devConfigPresents, DevConfigPresents.PropertyDic,
                    new SerializeRecord.Presets.DevConfigPresentsFieldExportHandler(_verify));
                if (!string.IsNullOrEmpty(result))
                {
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                  { "Message", result } }, r => { });
                    return;
                }
                // A positive return from SaveFileX counts as success; zero or negative shows the
                // failure dialog.
                if (IoHelper.SaveFileX(saveFileDialog.FileName, JsonConvert.SerializeObject(devConfigPresents)) > 0)
                {
                    _dialogService.ShowDialog("ThreeButtonDialog", new DialogParameters() {
                                              { "Message", "设备预置信息导出成功" },
                                              { "CanselVis",false.ToString() },
                                              { "OkStr", "取消" },
                                              { "MidVis" , true.ToString() },
                                              { "MidStr", "打开目录" },
                                          }, r => {
                                              if (r.Result == ButtonResult.Abort)
                                              {
                                                  Process.Start("explorer.exe", $"\"{System.IO.Path.GetDirectoryName(saveFileDialog.FileName + "\\")}\"");
                                              }
                                          });
                }
                else
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                  { "Message", "设备预置信息导出失败" },
                                                  { "CanselVis",false.ToString() },
                                                  { "OkStr", "确认" },
                                              }, r => { });
            });
        }
        #endregion

        #region 预置通道导入
        /// <summary>
        /// 预置通道导入
        /// </summary>
        private async Task ExecuteImportPreset()
        {
            await TaskX.OnUI(async () =>
            {

                System.Windows.Forms.OpenFileDialog openFil = new System.Windows.Forms.OpenFileDialog
                {
                    Filter = $"设备配置(*{Utilities.GetStringFormRes("PresetExtension")})|*{Utilities.GetStringFormRes("PresetExtension")}"
                };
                if (openFil.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                #region 预览，确定文件格式
                // An empty DataPack, or a frame Type without the DevConfigFrameType flag, is
                // rejected as a format error before any parsing.
                ConfigDataFrame configDataFrame = IoHelper.OpenFileX(openFil.FileName);
                if (configDataFrame.DataPack.Length <= 0 || !(configDataFrame.Type.HasFlag(ACK.DevConfigFrameType)))
                {
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                  { "Message",  "文件格式错误" }
                                              }, r => { });
                    return;
                }
                #endregion
                // The deserializer uses the presets token parser. UnSerializeParseEnumerator
                // returns error text (empty on success), and the parsed object is then read from
                // MainObject.
                Deserializer deserializer = new Deserializer(new SerializeRecord.Presets.DevConfigPresetsTokenParser());
                string result = Utilities.UnSerializeParseEnumerator(configDataFrame.DataPack, deserializer, DevConfigPresents.PropertyDic, new SerializeRecord.Presets.DevConfigPresentsFieldImportHandler(_verify));
                if (!string.IsNullOrEmpty(result))
                {
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                  { "Message",  result }
                                              }, r => { });
                    return;
                }
                // Cast with as; the name prompt reads Name from this object, so MainObject must be
                // a DevConfigPresents here.
                DevConfigPresents devConfigPresents = deserializer.MainObject as DevConfigPresents;
                DialogParameters dialogParameters = new DialogParameters {
                    { "Title","导入" },
                    { "Message", "请输入预置名称" },
                    { "MidStr",devConfigPresents.Name??string.Empty},
                    { "MidEnable",true.ToString() },
                    { "CanselVis" ,true.ToString()},
                    { "CanselStr" ,"取消"},
                };
                _dialogService.ShowDialog("SetPresetsDialog", dialogParameters, r =>
                {
                    if (r.Result == ButtonResult.Abort)
                    {
                        string name = r.Parameters.GetValue<string>("injection");
                        // The confirmed name is stored into the current slot through
                        // SavePresetMethod, the same path as a manual save.
                        SavePresetMethod(name, Index);
                    }
                });
            });
        }
        #endregion
        #region 预置通道清空
        /// <summary>
        /// 预置通道清空
        /// </summary>
        private void DataReceive_ResetPresetLockStatus()
        {
            // Greys every item and signals DevExecuteEndEvent with true; it runs on the UI thread
            // whenever the parameterless PubSubEvent is published after a clear.
            ResetItemColor();
            Handler.HandlerX.DevExecuteEndEvent?.Invoke(true);
        }

        private void ExecuteClearPreset()
        {
            // The database reset runs only when the data access really is a PresentImportDev_DB;
            // the operator reset always runs.
            PresentImportDev_DB presentImport_DB = _presentImportDataAccess as PresentImportDev_DB;
            presentImport_DB?.Reset();
            _devPresetOperated.Reset();
            // Unsubscribing first leaves exactly one registration however many times Clear is
            // pressed; the false flag keeps only a weak reference to the handler.
            _eventAggregator.GetEvent<PubSubEvent>().Unsubscribe(DataReceive_ResetPresetLockStatus);
            _eventAggregator.GetEvent<PubSubEvent>().Subscribe(DataReceive_ResetPresetLockStatus, ThreadOption.UIThread, false);
        }
        #endregion

        #region 预置通道删除
        /// <summary>
        /// 预置通道删除
        /// </summary>
        private void ExecuteDeletePreset()
        {
            // The slot's cached curve is cleared even when the slot is not marked saved;
            // everything below runs only for saved slots.
            DevCache.Instance.DevDataCache.ResetByIndex(Index);
            if ((SelectedItem as ColorItem).State)
            {
                // Zero marks the slot empty: GetRectBrush shows it grey and ExecuteLockPreset
                // treats it as having nothing to load.
                DevOperate.DevConfig.Current.DevPresets[Index] = 0;
                PresentImportDev_DB presentImport_DB = _presentImportDataAccess as PresentImportDev_DB;
                // The database row is found by the item's name together with the slot number.
                presentImport_DB?.DeleteByGuidName((SelectedItem as ColorItem).Name, (uint)Index);
                DevPresetOperated devPresetOperated = _devPresetOperated as DevPresetOperated;
                // Sends FLASHDELPRESET for the slot through the concrete operator; the step is
                // skipped if the cast fails.
                devPresetOperated?.Exec(DevOperateCode.FLASHDELPRESET, Index);
                (SelectedItem as ColorItem).State = false;
                // Clears IsLock on every item, but the refresh that follows reassigns IsLock from
                // CacheDev.locks.
                ResetItemLock();
                UpdatePresetState();
            }
        }
        #endregion

        #region 预置通道同步
        /// <summary>
        /// 预置通道同步
        /// </summary>
        private void ExecuteSetDevPreset()
        {
            // Syncs only a slot that is saved and still shown grey, that is, State true with a
            // DevPresets value outside 1 to 9. The colour string is the grey brush text that
            // GetRectBrush produces.
            if ((SelectedItem as ColorItem).State && ((SelectedItem as ColorItem).Color == "#FFBDC3C7"))
            {
                PresentImportDev_DB presentImport_DB = _presentImportDataAccess as PresentImportDev_DB;
                // Without a cached curve nothing is written, and the refresh at the end of the
                // method is skipped too.
                if (DevCache.Instance.DevDataCache.Curve[Index] == null)
                    return;
                List<double> xvalue = DevCache.Instance.DevDataCache.XCorValue[Index];
                double[] yvalue = DevCache.Instance.DevDataCache.Curve[Index].Item1;
                double lighttime = DevCache.Instance.DevDataCache.ExposureTime[Index];
                double maxvalue, minvalue;
                // Exposure times up to 3000 use the Max30000/Min30000 limits and longer ones use
                // Max/Min; for example, 2500 takes the first pair and 3500 the second.
                if (lighttime <= 3000)
                {
                    maxvalue = DevCache.Instance.DevDataCache.Max30000;
                    minvalue = DevCache.Instance.DevDataCache.Min30000;
                }
                else
                {
                    maxvalue = DevCache.Instance.DevDataCache.Max;
                    minvalue = DevCache.Instance.DevDataCache.Min;
                }

                // center is the x value just below the midpoint: 10 values give index 4, and 11
                // values also give index 4. Null x values give a null center.
                double? center = xvalue is null ? null : xvalue[(xvalue.Count / 2) - 1];

                // Insert returns the new row id. That id becomes the slot's DevPresets value and
                // is sent to the device as bytes with FLASHPRESET.
                uint id = presentImport_DB.Insert((SelectedItem as ColorItem).Name, xvalue, yvalue, maxvalue, minvalue, lighttime, center);                   // 插入数据库
                DevOperate.DevConfig.Current.DevPresets[Index] = id;
                DevPresetOperated devPresetOperated = _devPresetOperated as DevPresetOperated;
                byte[] curving = DataConvert.DoBytes(id);
                devPresetOperated?.Exec(DevOperateCode.FLASHPRESET, Index, curving);
                // CurIndex and CurID are set to the slot and the new id before Save stores the
                // info.
                DevCacheInfo cacheinfo = devPresetOperated?.Get();
                cacheinfo.CurIndex = Index;
                cacheinfo.CurID = id;
                _devPresetOperated.Save(cacheinfo);
                (SelectedItem as ColorItem).Color = "#FF0BC1F1";
            }
            // UpdatePresetState recomputes every Color through GetRectBrush from DevPresets, so
            // the colour set just above is replaced by the brush for the new id.
            UpdatePresetState();
        }
        #endregion

        #region 预置通道锁定
        /// <summary>
        /// 预置通道锁定
        /// </summary>
        private void ExecuteLockPreset()
        {
            // Locks every slot, in both the ColorItem and the static CacheDev.locks, and then
            // unlocks only the selected one, so it is left as the single unlocked slot.
            foreach (ColorItem item in Preset)
            {
                item.IsLock = DevPresetOperated.CacheDev.locks[item.Index] = true;
            }
            (SelectedItem as ColorItem).IsLock = DevPresetOperated.CacheDev.locks[Index] = false;
            // A non-zero DevPresets value means the slot has a stored row, which is loaded from
            // the database into DevCache; otherwise the slot's cache is cleared.
            if (DevOperate.DevConfig.Current.DevPresets[Index] != 0)
            {
                // The slot number is stored as a ushort in DevLastUsePreset.
                DevOperate.DevConfig.Current.DevLastUsePreset = (ushort)Index;
                PresentImportDev_DB presentImport_DB = _presentImportDataAccess as PresentImportDev_DB;
                double maxvalue, minvalue;
                // Same 3000 threshold as in ExecuteSetDevPreset, applied here to the item's
                // LightTime rather than the cached exposure time.
                if ((SelectedItem as ColorItem).LightTime <= 3000)
                {
                    maxvalue = DevCache.Instance.DevDataCache.Max30000;
                    minvalue = DevCache.Instance.DevDataCache.Min30000;
                }
                else
                {
                    maxvalue = DevCache.Instance.DevDataCache.Max;
                    minvalue = DevCache.Instance.DevDataCache.Min;
                }
                presentImport_DB.GetValueForGuidByIndex(Index, out string name, out List<double> xvalue, out double[] yvalue, out double? center);
                // The row's x values, curve and center go into the slot's cache with the limit
                // pair chosen above and the item's light time.
                DevCache.Instance.DevDataCache.Set(Index, xvalue, yvalue, maxvalue, minvalue, (SelectedItem as ColorItem).LightTime, center);
                // DevLightTime follows the item's LightTime, which UpdatePresetState fixes at 3000
                // for slot 11.
                DevOperate.DevConfig.Current.DevLightTime = (SelectedItem as ColorItem).LightTime;
            }
            else
                DevCache.Instance.DevDataCache.ResetByIndex(Index);

            UpdatePresetState();
        }
        #endregion

        #region 预置通道解锁
        /// <summary>
        /// 预置通道解锁
        /// </summary>
        private void ExecuteUnLockPreset()
        {
            // Opposite of lock: every item is unlocked, and then only the selected one is locked,
            // so after the refresh it shows the lock and the controls are disabled.
            foreach (ColorItem item in Preset)
            {
                item.IsLock = DevPresetOperated.CacheDev.locks[item.Index] = false;
            }
            (SelectedItem as ColorItem).IsLock = DevPresetOperated.CacheDev.locks[Index] = true;
            UpdatePresetState();
        }
        #endregion

        #region 预置通道状态更新
        /// <summary>
        /// 预置通道状态更新
        /// </summary>
        private void UpdatePresetState()
        {
            // Assumes exactly twelve slots: Preset, DevPresets and the CacheDev arrays names,
            // status, locks and times must each hold at least 12 entries.
            for (int i = 0; i < 12; i++)
            {
                // Stores the brush's text form, for example "#FFBDC3C7" for the grey default,
                // which is the string the equality checks elsewhere compare against.
                Preset[i].Color = GetRectBrush((uint)i).ToString();
                Preset[i].Name = DevPresetOperated.CacheDev.names[i];
                Preset[i].State = DevPresetOperated.CacheDev.status[i];
                Preset[i].IsLock = DevPresetOperated.CacheDev.locks[i];
                // Slot 11 always reports a light time of 3000, whatever CacheDev.times[11] holds.
                Preset[i].LightTime = (i == 11) ? 3000 : DevPresetOperated.CacheDev.times[i];
            }
            // Reassigning the selection keeps it on the slot given by Index, even if the view had
            // selected another item.
            SelectedItem = Preset[Index];
            // A locked selection shows the lock and disables the controls; an unlocked one hides
            // the lock and enables them.
            if ((SelectedItem as ColorItem).IsLock)
            {
                PresetLockVisibility = Visibility.Visible;
                IsEnabled = false;
            }
            else
            {
                PresetLockVisibility = Visibility.Collapsed;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Sets every item to the grey text; the next UpdatePresetState recomputes the colours from
        /// DevPresets.
        /// </summary>
        private void ResetItemColor()
        {
            foreach (ColorItem item in Preset)
                item.Color = "#FFBDC3C7";
        }

        /// <summary>
        /// Clears IsLock on the items only; CacheDev.locks is left as it is, and UpdatePresetState
        /// reads locks from there.
        /// </summary>
        private void ResetItemLock()
        {
            foreach (ColorItem item in Preset)
                item.IsLock = false;
        }
        #endregion

        #region 预置通道更新 Web版 

        /// <summary>
        /// 预置通道更新 Web版
        /// </summary>
        private async Task Web_LoadPreset()
        {
            DialogParameters dialogParameters = new DialogParameters {
                { "Title","提示" },
                { "Message", "正在获取预置信息..." },
                { "MaxVis", true.ToString()},
            };
            // The progress dialog is requested through the aggregator as DialogInfo rather than
            // through _dialogService.
            _eventAggregator.GetEvent<PubSubEvent<DialogInfo>>().Publish(new DialogInfo("ProccessDialog30WithoutLogo2", dialogParameters));
            string req = "MY3/preset/D";
            // Fixed request path; the response is read as a hex string by ConvertHexString below.
            string response = await API.CreateSessionAndGetResponseAsync(req);
            // On a failed check, false is published and the user is offered Retry, which reports
            // Cancel and calls this method again, or Exit, which reports Abort and calls
            // IoHelper.Quit.
            if (!ApiZoo.CheckResponse(response))
            {
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                DialogParameters dialogParameters1 = new DialogParameters {
                    { "Title","错误" },
                    { "Message", "检查网络连接." },
                    { "CanselVis", true.ToString() },
                    { "CanselStr", "重试" },
                    { "MidVis",true.ToString() },
                    { "MidStr","退出" },
                };
                _eventAggregator.GetEvent<PubSubEvent<DialogInfo>>().Publish(new DialogInfo("ThreeButtonDialog", dialogParameters1, async r =>
                {
                    if (r.Result == ButtonResult.Cancel)
                        await Web_LoadPreset().ConfigureAwait(false);
                    else if (r.Result == ButtonResult.Abort)
                        IoHelper.Quit();

                }));
                return;
            }
            DataFrame dataFrame = DataFrame.ParseFrom(DataConvert.ConvertHexString(response));
            // A frame with fewer than 12 data bytes counts as a device error and gets the same
            // retry-or-exit choice.
            if (dataFrame.Data.Length < 12)
            {
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                DialogParameters dialogParameters1 = new DialogParameters {
                    { "Title","错误" },
                    { "Message", "检查设备状态." },
                    { "CanselVis", true.ToString() },
                    { "CanselStr", "刷新" },
                    { "MidVis",true.ToString() },
                    { "MidStr","退出" },
                };
                _eventAggregator.GetEvent<PubSubEvent<DialogInfo>>().Publish(new DialogInfo("ThreeButtonDialog", dialogParameters1, async r =>
                {
                    if ( r.Result == ButtonResult.Cancel)
                        await Web_LoadPreset().ConfigureAwait(false);
                    else if (r.Result == ButtonResult.Abort)
                        IoHelper.Quit();

                }));
                return;
            }
            // The frame goes to Verbose before the refresh, and UpdatePresetState then reads
            // DevPresetOperated.CacheDev.
            DevPresetOperated.Verbose(dataFrame);
            AppHelper.WpfUIHelper.Invoke(UpdatePresetState);
            _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
            return;
        }
        #endregion

        #region 预置通道打包导入Web版

        /// <summary>
        /// 预置通道打包导入 Web版
        /// </summary>
        private async Task Web_ImportPreserPack(string path)
        {
            DialogParameters dialogParameters = new DialogParameters {
                { "Title","导入" },
                { "Message", "正在导入预置信息..." },
                { "MaxVis", true.ToString()},
            };
            _eventAggregator.GetEvent<PubSubEvent<DialogInfo>>().Publish(new DialogInfo("ProccessDialog30WithoutLogo2", dialogParameters));

            // The request path carries CacheDev.heads converted by DataConvert.Convert.
            string req = $"MY3/preaf/{DataConvert.Convert(DevPresetOperated.CacheDev.heads)}";
            string response = await API.CreateSessionAndGetResponseAsync(req);

            // Only a null or empty response counts as failure; the content is not inspected
            // further.
            if (string.IsNullOrEmpty(response))
            {
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                DialogParameters dialogParameters1 = new DialogParameters {
                        { "Title","错误" },
                        { "Message","检查网络连接. " },
                    };
                _eventAggregator.GetEvent<PubSubEvent<DialogInfo>>().Publish(new DialogInfo("TwoButtonDialog", dialogParameters1));
                return;
            }
            else
            {
                // The package is imported locally from path; on success, the presets are reloaded
                // through Web_LoadPreset before the result is shown.
                bool result = _devPresetOperated.ImportPackage(path, _presentImportDataAccess.FilePath)
                              && _verify.IsLogin;
                if (result)
                    await Web_LoadPreset().ConfigureAwait(false);
                DialogParameters dialogParameters1 = new DialogParameters {
                    { "Title","导入" },
                    { "Message", result ? "成功": "失败" },
                };
                // Web-mode result dialogs go out as DialogInfo through the aggregator, unlike the
                // File-mode paths, which call _dialogService.
                _eventAggregator.GetEvent<PubSubEvent<DialogInfo>>().Publish(new DialogInfo("TwoButtonDialog", dialogParameters1));
                return;
            }
        }
        #endregion
        #region 通道预置导入
        /// <summary>
        /// Same format checks, parsing and name prompt as ExecuteImportPreset, but for a given path
        /// and without TaskX.OnUI; the chosen name is saved into the current slot through
        /// SavePresetMethod.
        /// </summary>
        private async Task Web_ImportPreser(string path)
        {

            ConfigDataFrame configDataFrame = IoHelper.OpenFileX(path);
            if (configDataFrame.DataPack.Length <= 0 || !(configDataFrame.Type.HasFlag(ACK.DevConfigFrameType)))
            {
                _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                               { "Message","文件格式错误" }
                                           }, r => { });
                return;
            }
            Deserializer deserializer = new Deserializer(new SerializeRecord.Presets.DevConfigPresetsTokenParser());
            string result = Utilities.UnSerializeParseEnumerator(configDataFrame.DataPack, deserializer,
                DevConfigPresents.PropertyDic, new SerializeRecord.Presets.DevConfigPresentsFieldImportHandler(_verify));
            if (!string.IsNullOrEmpty(result))
            {
                _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                               { "Message", result }
                                           }, r => { });
                return;
            }
            DevConfigPresents devConfigPresents = deserializer.MainObject as DevConfigPresents;
            DialogParameters dialogParameters = new DialogParameters {
                { "Title","导入" },
                { "Message", "请输入预置名称" },
                { "MidStr",devConfigPresents.Name??String.Empty},
                { "MidEnable",true.ToString() },
                { "CanselVis" ,true.ToString()},
                { "CanselStr" ,"取消"},
            };
            _dialogService.ShowDialog("SetPresetsDialog", dialogParameters, r =>
            {
                if (r.Result == ButtonResult.Abort)
                {
                    string name = r.Parameters.GetValue<string>("injection");
                    SavePresetMethod(name, Index);
                }
            });
        }

        #endregion

        #region 预置通道导出 Web版  

        /// <summary>
        /// 预置通道导出 Web版
        /// </summary>
        private async Task Web_ExportPreset(string path)
        {
            #region 打开文件夹选择对话框

            // The save dialog runs through TaskX.OnUI; when confirmed, it replaces path with the
            // chosen file name, and when cancelled it publishes false.
            await TaskX.OnUI(delegate
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    FileName = Utilities.GetStringFormRes("PresetNameX"),
                    DefaultExt = Utilities.GetStringFormRes("PresetExtension"),
                    InitialDirectory = Utilities.GetStringFormRes("DevCfgFileDirectory"),
                    Filter = $"设备配置(*{Utilities.GetStringFormRes("PresetExtension")})|*{Utilities.GetStringFormRes("PresetExtension")}"
                };
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                    return;
                }
                path = saveFileDialog.FileName;
            });

            #endregion 
            // Confirmation comes after the file choice; only OK goes on to build and write the
            // export.
            ButtonResult confirm = ButtonResult.None;
            _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                          { "Message", "是否确认导出成示例光学专有文件？" }}, r => confirm = r.Result);
            if (confirm == ButtonResult.OK)
            {
                // Same fields as in ExecuteExportPreset, with Name taken from the path chosen
                // above.
                DevConfigPresents devConfigPresents = new DevConfigPresents() {
                    Name = System.IO.Path.GetFileNameWithoutExtension(path),
                    Describe = $"{(SelectedItem as ColorItem).Name}  创建于 {DateTime.Now.ToString("yyyy/M/d_HH:mm:ss")}",
                    DateTime = DateTime.Now.ToString("yyyy/M/d_HH:mm:ss"),
                    Data = DevCache.Instance.DevDataCache.Curve[Index]?.Item1,
                    ExposureTime = DevCache.Instance.DevDataCache.ExposureTime[Index],
                    SpectralCenterValue = DevCache.Instance.DevDataCache.SpectralXAxis[Index] is double[] array ? array[array.Length / 2] : null,
                    Identifier = DevOperate.DevConfig.Current.DevUniqueID,
                };
                // Same restriction check as the File-mode export: any non-empty answer blocks the
                // export with an unavailable message.
                string limitX = _verify.GetLimitedFunction(Utilities.GetStringFormRes("FunctionExport"), DevConfigPresents.PropertyDic.Keys);
                if (!string.IsNullOrEmpty(limitX))
                {
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                       { "Message", $"{limitX}不可用" },
                                       { "CanselVis",false.ToString() },
                                   }, r => { });
                    return;
                }
                string result = Utilities.SerializeParseEnumerator(devConfigPresents, DevConfigPresents.PropertyDic,
                    new SerializeRecord.Presets.DevConfigPresentsFieldExportHandler(_verify));
                if (!string.IsNullOrEmpty(result))
                {
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                { "Message", result }
                                            }, r => { });
                    return;
                }
                // A positive SaveFileX return counts as success. False is published on both the
                // success and the failure branch after the write.
                bool obj = IoHelper.SaveFileX(path, JsonConvert.SerializeObject(devConfigPresents)) > 0;

                if (obj)
                {
                    _dialogService.ShowDialog("ThreeButtonDialog", new DialogParameters() {
                                              { "Message", "设备预置信息导出成功" },
                                              { "CanselVis",false.ToString() },
                                              { "OkStr",  "取消" },
                                              { "MidVis" , true.ToString() },
                                              { "MidStr", "打开目录" },
                                          }, r => {
                                              // Publishes false again when the user closes the
                                              // success dialog, before Explorer is possibly opened
                                              // on the chosen path.
                                              _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                                              if (r.Result == ButtonResult.Abort)
                                              {
                                                  Process.Start("explorer.exe", $"\"{System.IO.Path.GetDirectoryName(path + "\\")}\"");
                                              }
                                          });
                    _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                    return;
                }
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                              { "Message", "设备预置信息导出失败" },
                                              { "CanselVis",false.ToString() },
                                              { "OkStr",  "取消" },
                                          }, r => { });
            }

        }
        #endregion

        #region 预置通道打包导出 Web版
        /// <summary>
        /// 预置通道打包导出 Web版
        /// </summary>
        private async Task Web_ExportPresetPack(string path)
        {
            // Any exception from the request, parsing or export lands in the catch, which
            // publishes false and reports an unstable network whatever the actual cause.
            try
            {
                DialogParameters dialogParameters = new DialogParameters {
                    { "Title","导出" },
                    { "Message", "正在导出预置信息..." },
                    { "MaxVis", true.ToString()},
                };
                _eventAggregator.GetEvent<PubSubEvent<DialogInfo>>().Publish(new DialogInfo("ProccessDialog30WithoutLogo2", dialogParameters));

                // The request path uses the prepa endpoint with the converted CacheDev.heads.
                string req = $"MY3/prepa/{DataConvert.Convert(DevPresetOperated.CacheDev.heads)}";
                // True is published only while the request is awaited, and false as soon as it
                // returns.
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(true);
                string response = await API.CreateSessionAndGetResponseAsync(req);
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                if (string.IsNullOrEmpty(response))
                {
                    _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                  { "Title","错误" },
                                                  { "Message","当前网络不稳定" },}, r => { });
                    return;
                }
                // The hex reply is parsed into a DataFrame and passed to Verbose before the
                // package export runs.
                DataFrame dataFrame = DataFrame.ParseFrom(DataConvert.ConvertHexString(response));
                DevPresetOperated.Verbose(dataFrame);
                // path is the folder passed from ExecuteExportPresetPack. ExportPackage runs
                // first, and IsLogin is read only if it succeeds; both must hold for the success
                // dialog.
                bool result = _devPresetOperated.ExportPackage(path, _presentImportDataAccess.FilePath)
                    && _verify.IsLogin;
                if (result)
                {
                    _dialogService.ShowDialog("ThreeButtonDialog", new DialogParameters() {
                                              { "Message", "设备预置信息导出成功" },
                                              { "CanselVis",false.ToString() },
                                              { "OkStr",  "取消" },
                                              { "MidVis" , true.ToString() },
                                              { "MidStr", "打开目录" },
                                          }, r => {
                                              _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                                              if (r.Result == ButtonResult.Abort)
                                              {
                                                  Process.Start("explorer.exe", $"\"{System.IO.Path.GetDirectoryName(path + "\\")}\"");
                                              }
                                          });
                    _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                    return;
                }
                else
                {
                    _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                    _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                  { "Message","设备预置信息导出失败" },
                                                  { "CanselVis",false.ToString() },
                                                  { "OkStr", "取消" },
                                              }, r => { });
                    return;
                }
            }
            catch (Exception)
            {
                _eventAggregator.GetEvent<PubSubEvent<bool>>().Publish(false);
                _dialogService.ShowDialog("TwoButtonDialog", new DialogParameters() {
                                                  { "Title","错误" },
                                                  { "Message","当前网络不稳定" }, }, r => { });
                return;
            }
        }

        #endregion
    }
}
