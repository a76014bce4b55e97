/*
 * Backs the virtual-channel dialog, which lists each stored device type once and lets the user
 * mark its virtual device enabled. On open it loads the DeviceModel records through IDataExecute
 * and builds one row per proId. It then attaches a handler to each row's EnableEvent that writes
 * VirtualEnable back and stores the record with Updata. A per-row toggle recomputes the "all" box,
 * the "all" command copies that box to every row, and OK does the same before closing with OK.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Interface;
using Mconsole.Modules.Models.Win;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    public class VirtualDeviecViewModel : WinViewModelBase
    {

        private IDataExecute<DeviceModel> _deviceListDAL;

        public VirtualDeviecViewModel(IDataExecute<DeviceModel> dataExecute)
        {
            // May be null; OnDialogOpened then resolves the data access from the container.
            _deviceListDAL = dataExecute;
            _AllCommand = new DelegateCommand(ExecuteAllCommand);
            // The row handler takes object, which a DelegateCommand<VirtualDeviceModel> can
            // accept. The clicked row itself is not used.
            _isEnableCommand = new DelegateCommand<VirtualDeviceModel>(Select_Click);
        }
        #region property
        private ObservableCollection<VirtualDeviceModel> _deviceList;

        public ObservableCollection<VirtualDeviceModel> DeviceList
        {
            get { return _deviceList; }
            set { _deviceList = value; RaisePropertyChanged(); }
        }

        private DelegateCommand _AllCommand;

        public DelegateCommand AllCommand
        {
            get { return _AllCommand; }
        }
        private DelegateCommand<VirtualDeviceModel> _isEnableCommand;

        public DelegateCommand<VirtualDeviceModel> IsEnableCommand
        {
            get { return _isEnableCommand; }
        }
        private bool _isAllEnable = false;

        public bool IsAllEnable
        {
            get { return _isAllEnable; }
            set { _isAllEnable = value; RaisePropertyChanged(); }
        }
        #endregion
        /// <summary>
        /// Holds the loaded records for the dialog's life. Row changes are written into these same
        /// objects before they are stored.
        /// </summary>
        private IEnumerable<DeviceModel> _virtualList;

        /// <summary>
        /// After a row is toggled the "all" box shows whether every row is enabled.
        /// </summary>
        private void Select_Click(object value)
        {
            // An empty or missing list counts as not all enabled, so the box is unticked rather
            // than vacuously true.
            IsAllEnable = DeviceList != null && DeviceList.Count > 0 && DeviceList.All(p => p.IsEnable);
        }
        /// <summary>
        /// Gives every row the state of the "all" box; each row stores its own change.
        /// </summary>
        private void ExecuteAllCommand()
        {

            try
            {
                if (DeviceList == null) return;
                foreach (var item in DeviceList)
                    item.IsEnable = IsAllEnable;
            }
            catch (Exception e)
            {
                ShowInfo(e.Message);
            }
        }

        private void ShowInfo(string message)
        {
            XMessageBox.Show(message, Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            this.Title = "VirChannel";
            this.OKCommand.IsActive = false;
            
            
            if (this._deviceListDAL == null)
                this._deviceListDAL = ContainerLocator.Container.Resolve<IDataExecute<DeviceModel>>();
            // The stored device types (DeviceModel table); a null table gives an empty list.
            this._virtualList = this._deviceListDAL.GetData() ?? new List<DeviceModel>();

            // Keeps one row per device type, in display order. IsEnable reflects whether its
            // virtual device is enabled.
            DeviceList = new ObservableCollection<VirtualDeviceModel>(
                from p in _virtualList
                group p by p.proId into g
                select g.FirstOrDefault() into p
                orderby p.DisplayOrder
                select new VirtualDeviceModel
                {
                    DeviceID = p.proId,
                    Name = p.devname ?? string.Empty,
                    VirtualName = p.VirtualName ?? string.Empty,
                    IsEnable = p.VirtualEnable == 1
                });
            // Sets the "all" box from the loaded states before any row handler is attached.
            Select_Click(null);

            // Attached only after the rows are built, so the IsEnable values set in the
            // initializer reach no handler and nothing is stored on open.
            foreach (var item in DeviceList)
            {
                item.EnableEvent += Model_EnableEvent;
            }
        }

        /// <summary>
        /// Stores the row's state in its device type (VirtualEnable). A row with no stored type
        /// changes nothing.
        /// </summary>
        private void Model_EnableEvent(VirtualDeviceModel model)
        {
            // Takes the first record with this proId, the same one the grouping kept for the row,
            // so the record stored is the one whose values were shown. Example: records A and B
            // both have proId 5, and A comes first; the row shows A, and a toggle writes A.
            DeviceModel storedType = _virtualList.FirstOrDefault(p => p.proId == model.DeviceID);
            if (storedType == null) return;
            storedType.VirtualEnable = model.IsEnable ? 1 : 0;
            _deviceListDAL.Updata(storedType);
        }

        public override void Dispose()
        {
            
        }

        /// <summary>
        /// OK overwrites every row with the "all" box's state before closing, so per-row changes
        /// made after the box was last set are replaced.
        /// </summary>
        public override void OKClick(IDialogParameters dp)
        {
            ExecuteAllCommand();
            RaiseRequestClose(new DialogResult(ButtonResult.OK));
        }

    }
}
