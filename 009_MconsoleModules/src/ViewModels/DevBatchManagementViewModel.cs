/*
 * Backs a batch page over the shared device list. Rows the user checks are cleared, factory-reset
 * or upgraded, and each row's SelectMessage, IsChecked and IsDisable fields carry the outcome and
 * selection state back to the view. Initialize must run before any command, since every command
 * walks DevList, and the close command navigates back.
 */
using DevOperate;
using Mconsole.Modules.Models.Common;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Prism.Commands;
using Prism.Ioc;
using Calvonia.Modules.Models;
using Mconsole.Services;
using Mconsole.Modules.Views;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    public class DevBatchManagementViewModel : BindableBase
    {
        #region property
        private readonly INavigationService _navigationService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// 这些属性为只读，与设备列表的数据绑定（父界面）
        /// </summary>
        public DevMess CurMess { get; }
        public DevRelatedInfo CurDevRel { get; }
        private DelegateCommand _closeCommand;
        public DelegateCommand CloseCommand => _closeCommand;

        private ObservableCollection<MeetingDevInfo> _devlist;
        public ObservableCollection<MeetingDevInfo> DevList
        {
            get => _devlist;
            set => SetProperty(ref _devlist, value);
        }

        private bool status;
        #endregion

        #region command
        private DelegateCommand _factoryResetCommand;

        public DelegateCommand FactoryResetCommand => _factoryResetCommand;

        private DelegateCommand _clearDevCommand;
        public DelegateCommand ClearDevCommand => _clearDevCommand;
        private DelegateCommand _batchUpgradeCommand;
        public DelegateCommand BatchUpgradeCommand => _batchUpgradeCommand;
        #endregion


        #region ctor
        /// <summary>
        /// All commands are bound once here and are never disabled; whether they do anything
        /// depends only on which rows are checked.
        /// </summary>
        public DevBatchManagementViewModel(INavigationService navigationService, IDialogService dialogService)
        {
            _dialogService = dialogService;

            //初始化按钮事件
            _closeCommand = new DelegateCommand(ExecuteCloseCommand);
            _factoryResetCommand = new DelegateCommand(ExecuteFactoryResetCommand);
            _clearDevCommand = new DelegateCommand(ExecuteClearDevCommand);
            _batchUpgradeCommand = new DelegateCommand(ExecuteBatchUpgrade);
            _navigationService = navigationService;
        }

        #endregion



        private void ExecuteCloseCommand()
        {
            _navigationService.GoBack();
        }

        /// <summary>
        /// DevList becomes the same collection object as MainData.DevList, so flag changes made
        /// here show wherever that list is bound.
        /// </summary>
        public void Initialize(object parameter)
        {
            DevList = MainData.DevList;
        }

        /// <summary>
        /// Clears each selected device, then resets every device, selected or not, so all can be
        /// picked again.
        /// </summary>
        private void ExecuteClearDevCommand()
        {
            foreach (var item in DevList)
            {
                // clearDev gets no callback, so no row shows a result; each row's reset follows
                // right after its own clear call in the same pass.
                if (item.IsChecked)
                    Dipr.OperateDev.clearDev(item.ID.ToString(), null);
                item.SelectMessage = "";
                item.IsChecked = false;
                item.IsDisable = false;
            }

        }

        /// <summary>
        /// Selected rows show 完成 when the reset callback runs; unlike the other commands, rows stay
        /// checked afterwards and are not re-enabled.
        /// </summary>
        private void ExecuteFactoryResetCommand()
        {
            foreach (var item in DevList)
            {
                if (item.IsChecked)
                {
                    Dipr.OperateDev.factoryReset(item.ID.ToString(), done => item.SelectMessage = "完成");
                }
            }
        }

        /// <summary>
        /// Each selected device is upgraded in turn through the upgrade dialog on its own record (its
        /// product id and address as its info reply gave them), found by its address;
        /// its row shows the dialog's result (OK once the upgrade is done).
        /// </summary>
        private void ExecuteBatchUpgrade()
        {
            foreach (var item in DevList)
            {
                if (item.IsChecked)
                {
                    item.IsDisable = true;
                    // If no related info is found for the row's IP, a bare DevRelatedInfo holding
                    // only that IP is used. Any dialog result other than OK, such as closing the
                    // dialog, shows 失败.
                    _dialogService.ShowDialog(nameof(FirmwareUpgradeView), new DialogParameters { { "DeviceInfo", new DeviceMenuModel(DevOperateRelevantMethod.Instance.GetDevrelatedInfFromIp(item.IP) ?? new DevRelatedInfo { ip = item.IP }, Enum_ConnectState.Online, null, null) } },
                        r => item.SelectMessage = r.Result == ButtonResult.OK ? "完成" : "失败");
                }
            }
            // Runs after the first loop has gone through all rows, and re-enables and unchecks the
            // rows that were upgraded.
            foreach (var item in DevList)
            {
                if (item.IsChecked)
                {
                    item.IsDisable = false;
                    item.IsChecked = false;
                }
            }
        }
    }
}
