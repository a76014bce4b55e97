/*
 * Lets the user export the AMP device's parameter blocks to a JSON file and import them back, as a
 * Prism dialog or as a navigated region page. Opening the dialog keeps the device's DevMess and
 * DevRelatedInfo, starts reading its blocks in the background and builds a one-group selection
 * tree of block names. Export waits for that read, collects the block names of each selected group
 * and hands them, with the file the user picked, to AMPBackupWork.Export. Import passes a chosen
 * file to AMPBackupWork.Import off the UI thread and then publishes a parameters-changed
 * notification.
 */
using Mconsole.Commom.MVVM;
using DevOperate;
using Mconsole.Controls.MsgBox.Dialogs;
using Mconsole.Controls.MsgBox.Helper;
using Mconsole.Commom.Notify;
using Calvonia.Modules.Models;
using Mconsole.Modules.Models.Helper;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Mconsole.Modules.ViewModels.Wins.AMP
{
    /// <summary>
    /// 备份与导出导入
    /// </summary>
    public class BackupViewModel: RegionViewModelBase, IDialogAware
    {
        #region 字段
        string title;
        string pageName;
        /// <summary>
        /// Starts true to match RefreshData, where every NodeItem also defaults to selected.
        /// </summary>
        bool isAllSelected=true;
        DevMess curMess;
        DevRelatedInfo curDevRel;
        ObservableCollection<NodeItem> backupList;
        AsyncCommand importCommand;
        AsyncCommand exportCommand;
        DelegateCommand allSelecetedCommand;
        DelegateCommand itemSelectedCommand;
        /// <summary>
        /// Block names handed from ExecuteExport to ExportWeb; cleared before the loop and after
        /// each group so one export never carries another group's blocks.
        /// </summary>
        List<string> selectedNodes = new List<string>();
        /// <summary>
        /// File name without extension, set by ExecuteExport and read by ExportWeb to build the
        /// .json target.
        /// </summary>
        string actname;
        /// <summary>
        /// Background read started in OnDialogOpened; stays null if the dialog was never opened,
        /// and ExportWeb then reports failure.
        /// </summary>
        Task<bool> reading;

        #endregion

        public BackupViewModel()
        {
            importCommand = new AsyncCommand(ExecuteImport);
            exportCommand = new AsyncCommand(ExecuteExport);
            allSelecetedCommand = new DelegateCommand(ExecuteAllSelecetedCommand);
            itemSelectedCommand = new DelegateCommand(ExecuteItemSelectedCommand);
        }

        #region 公开成员
        public string Title { get => title; set => SetProperty(ref title, value); }
        public bool IsALLSelected { get => isAllSelected; set => SetProperty(ref isAllSelected, value); }
        public DevMess CurMess { get => curMess;  }
        public DevRelatedInfo CurDevRel { get => curDevRel; }
        public ObservableCollection<NodeItem> BackupList { get => backupList; set => SetProperty(ref backupList, value); }
        public AsyncCommand ImportCommand { get => importCommand; }
        public AsyncCommand ExportCommand { get => exportCommand; }
        public DelegateCommand AllSelecetedCommand { get => allSelecetedCommand;  }
        public DelegateCommand ItemSelectedCommand { get => itemSelectedCommand; }

        #endregion

        #region 公开方法

        public event Action<IDialogResult> RequestClose;

        public bool CanCloseDialog() => true;

        public void OnDialogClosed() { }

        /// <summary>
        /// Opened from the device menu with the device's row ("DeviceInfo"); the device's blocks are
        /// read from it at once, for the export.
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            // If no model comes back, the null-conditionals leave curMess, curDevRel and Title
            // null, and that null pair is still passed to Read.
            DeviceMenuModel model = parameters.GetValue<DeviceMenuModel>("DeviceInfo");
            curMess = model?.DevMess;
            curDevRel = model?.DevRelated;
            Title = model?.Text;
            // Not awaited here, so the dialog shows at once; ExportWeb awaits this task before
            // writing.
            reading = AMPBackupWork.Read(curMess, curDevRel);
            RefreshData();
        }

        /// <summary>
        /// One group of the amplifier's blocks, each a node whose ParamCode is the block's name.
        /// </summary>
        private void RefreshData()
        {
            // The root's ParamCode is never exported; only its children's ParamCode values reach
            // selectedNodes.
            NodeItem amp = new NodeItem { Name = "AMP", Langkey = "AMP", ParamCode = "AMP" };
            // Index numbers the blocks from 0 in BlockNames order.
            int index = 0;
            foreach (string block in AMPBackupWork.BlockNames)
                amp.Nodes.Add(new NodeItem { Index = index++, Name = block, Langkey = block, ParamCode = block });
            BackupList = new ObservableCollection<NodeItem> { amp };
            // Resets the master check box to match the fresh nodes, which all start selected.
            IsALLSelected = true;
        }

        /// <summary>
        /// Rebuilds the list for a navigated page but starts no read, so reading keeps whatever
        /// value it had.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            //用于完成新页签
            pageName = navigationContext.Uri.ToString();
            //导航进行加载
            Title = navigationContext.Parameters["Name"] as string;
            //可对加载参数进行处理
            RefreshData();
        }

        private void ExecuteItemSelectedCommand()
        {
            // Only top-level groups are checked; with the single AMP group unticked, this turns
            // the master box off.
            if (BackupList.Any(c => c.IsSelected == false))
                IsALLSelected = false;
            else
                IsALLSelected = true;
        }

        private void ExecuteAllSelecetedCommand()
        {
            // Applies the master box to the groups only; block nodes keep their own IsSelected.
            foreach (var item in BackupList)
            {
                item.IsSelected = IsALLSelected;
            }
        }


        private async Task ExecuteExport()
        {
            selectedNodes.Clear();
            var nodes = this.BackupList.Where(c=>c.IsSelected);
            string filePath = "";
            // One save prompt per selected group; cancelling a prompt skips that group's export.
            foreach (var item in nodes)
            {
                FileDialogHelper.SaveFileDialog(ref filePath, "json文件(*.json)|*.json");
                if (!string.IsNullOrEmpty(filePath))
                {
                    // Every block of the group is taken, whatever each block's own IsSelected.
                    foreach (var subItem in item.Nodes)
                    {
                        selectedNodes.Add(subItem.ParamCode);
                    }

                    var path= System.IO.Path.GetDirectoryName(filePath);

                    // Example: C:\out\amp.json gives path C:\out and actname amp, and ExportWeb
                    // then targets C:\out\amp.json.
                    filePath=filePath.Replace(System.IO.Path.GetExtension(filePath), string.Empty);
                    actname = System.IO.Path.GetFileName(filePath);

                    await ExportWeb(path);
                }

                selectedNodes.Clear();
            }
        }


        private async Task ExecuteImport()
        {
            string filePath = "";
            FileDialogHelper.OpenFileDialog(ref filePath, "json文件(*.json)|*.json");
            if (!string.IsNullOrEmpty(filePath))
            {
                // The using block disposes the busy flag even if the import throws, and it covers
                // both the import and the notification.
                using (BusyHelper.BusyFlag())
                {
                    await ImportWeb(filePath);

                    // Published once the import call returns, whatever its success flag.
                    WinGlobal.PublishNotifyEvent("ParamsChangedEvent");
                }
            }

        }

        private async Task ImportWeb(string path)
        {
            //远程执行wcf方法
            var result = await Task.Run(() =>
            {
                // Runs on the thread pool so the UI stays responsive; both tuple items are passed
                // as they are to MessageDialogService.Show.
                return AMPBackupWork.Import(curMess, curDevRel, path);
            });
            MessageDialogService.Show(result.Item1, result.Item2);
        }

        /// <summary>The file is written once the device's blocks have arrived.</summary>
        private async Task ExportWeb(string path)
        {
            // A null or false read short-circuits to a failure result without calling Export.
            bool read = reading != null && await reading;
            //远程执行wcf方法
            var result = await Task.Run(() =>
            {
                // Export gets the device and block names but not curDevRel; the target is path,
                // then actname, then .json.
                return read ? AMPBackupWork.Export(curMess, selectedNodes, System.IO.Path.Combine(path, actname + ".json")) : Tuple.Create(false, "导出失败");
            });
            MessageDialogService.Show(result.Item1, result.Item2);
        }


        #endregion

        /// <summary>
        /// 备份节点
        /// </summary>
        public class NodeItem : BindableBase
        {
            int index;
            string name;
            string langkey;
            bool isSelected = true;
            ObservableCollection<NodeItem> nodes;
            string paramCode;

            public int Index { get => index; set => SetProperty(ref index, value); }
            public string Name { get => name; set => SetProperty(ref name, value); }
            public string Langkey { get => langkey; set => SetProperty(ref langkey, value); }
            public bool IsSelected
            {
                get => isSelected;
                set
                {
                    SetProperty(ref isSelected, value);
                    // Raised on every set, even when SetProperty found the value unchanged.
                    SelectEventExecute();
                }
            }

            /// <summary>
            /// Carries the new IsSelected value to each subscriber.
            /// </summary>
            public event Action<bool> SelectEvent;

            private void SelectEventExecute()
            {
                SelectEvent?.Invoke(isSelected);
            }

            public ObservableCollection<NodeItem> Nodes { get => nodes; set => SetProperty(ref nodes, value); }
            public string ParamCode { get => paramCode; set => SetProperty(ref paramCode, value); }

            public NodeItem()
            {
                // Created here so RefreshData can add children without a null check.
                nodes = new ObservableCollection<NodeItem>();
            }
        }
    }
}
