using AppHelper.Helpers;
using DevOperate;
using Mconsole.Modules.Common.UI.Window;
using Mconsole.Modules.Models.Common;
using Mconsole.Modules.Models.Meeting;
using Mconsole.Modules.ViewModels;
using Prism.Commands;
using Prism.Ioc;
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
        public DevBatchManagementViewModel(INavigationService navigationService)
        {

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
            _navigationService.Back();
        }

        /// <summary>
        /// DevList shares the global MainData.DevList, so selection changes here are seen
        /// everywhere it is used.
        /// </summary>
        public void Initialize(object parameter)
        {
            DevList = MainData.DevList;
        }

        /// <summary>
        /// Resets every device, selected or not, so all can be picked again.
        /// </summary>
        private void ExecuteClearDevCommand()
        {
            foreach (var item in DevList)
            {
                item.SelectMessage = "";
                item.IsSelected = false;
                item.IsDisable = false;
            }

        }

        private void ExecuteFactoryResetCommand()
        {
            foreach (var item in DevList)
            {
                if (item.IsSelected)
                {
                    // The reset command itself is handed to the settings window.
                    new WinModelSetting().Config(item.Esperon, _factoryResetCommand);
                }
            }
        }

        /// <summary>
        /// All selected devices are opened first; each is then upgraded, closed and reopened, then
        /// marked done.
        /// </summary>
        private void ExecuteBatchUpgrade()
        {
            foreach (var item in DevList)
            {
                if (item.IsSelected)
                {
                    item.Esperon.Open();
                }
            }
            MCommandHandler handler = new MCommandHandler();
            foreach (var item in DevList)
            {
                if (item.IsSelected)
                {
                    UpgradeRollback.Upgrade(item.Esperon, handler);
                    item.Esperon.Close();
                    item.Esperon.Open();
                    item.IsDisable = true;
                    item.SelectMessage = "完成";
                    // Blocks the calling thread for 500 ms per device; from the UI thread the
                    // window freezes for the whole batch.
                    Task.Delay(500).Wait();
                }
            }
            // Only after all upgrades are devices re-enabled and deselected, so nothing can be
            // re-picked mid-batch.
            foreach (var item in DevList)
            {
                if (item.IsSelected)
                {
                    item.IsDisable = false;
                    item.IsSelected = false;
                }
            }
        }
    }
}
