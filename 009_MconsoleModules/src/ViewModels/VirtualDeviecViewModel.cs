using DevOperate;
using Mconsole.Commom.Factory;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models;
using Mconsole.Foundation.Threads;
using Mconsole.Instruments;
using Mconsole.Instruments.Entities;
using Mconsole.Modules.Models.Win;
using Mconsole.Statics;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Dialog listing virtual devices, where each row toggles whether its device is registered.
    /// </summary>
    public class VirtualDeviecViewModel : WinViewModelBase
    {

        private IDataExecute<DeviceModel> _deviceListDAL;

        public VirtualDeviecViewModel(IDataExecute<DeviceModel> dataExecute)
        {
            _deviceListDAL = dataExecute;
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
        private IEnumerable<DeviceModel> _virtualList;

        private void Select_Click(object value)
        {
        }
        private void ExecuteAllCommand()
        {

            try
            {

            }
            catch (Exception e)
            {
                MessageBoxFactory.info(e.Message);
            }
        }

        /// <summary>
        /// OK is deactivated because changes apply as each row is toggled, not on confirm.
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            this.Title = "VirChannel";
            this.OKCommand.IsActive = false;
            
            
            List<DeviceModel> list = new List<DeviceModel>();
            var _lists= DbOpreateThread.Instance.GetAll();
            // Rows with a null LANIPAddr are skipped because StartsWith would throw on them.
            foreach(var item in _lists)
            {
                if (item.LANIPAddr == null)
                {
                    continue;
                }
                if(item.LANIPAddr.StartsWith("Virtual"))
                {
                    list.Add(item);
                }
            }
            this._virtualList = list;
            // Falls back to the container when the constructor was given null.
            if (this._deviceListDAL == null)
                this._deviceListDAL = ContainerFactory.Container.Resolve<IDataExecute<DeviceModel>>();
            
            var _models = this._deviceListDAL.getList(item =>
                item.LANIPAddr.StartsWith("Virtual")==true );

           

            // Keeps one row per LANIPAddr, ordered by port. IsEnable reflects whether the device
            // is currently registered.
            DeviceList = new ObservableCollection<VirtualDeviceModel>(
                from p in _models
                group p by p.LANIPAddr into g
                select g.FirstOrDefault() into p
                orderby p.ConnectPortNum
                select new VirtualDeviceModel
                {
                    DevName = p.DevName,
                    ConnectIPAddr = p.ConnectIPAddr,
                    LanIPAddr = p.LANIPAddr,
                    ConnectPortNum = p.ConnectPortNum,
                    IsEnable =StaticInfoUtils.existDeviceModel(p)== true ? true : false
                });

            // Subscribing after the collection is built means that setting IsEnable inside the
            // initializer does not fire the toggle handler.
            foreach (var item in DeviceList)
            {
                item.EnableEvent += Model_EnableEvent;
            }
        }

        /// <summary>
        /// Finds the matching device by address and port, and the last match wins. If nothing
        /// matches, model1 stays null and is passed on as null.
        /// </summary>
        private void Model_EnableEvent(VirtualDeviceModel model)
        {
            DeviceModel model1 = null;
                foreach (var item2 in _virtualList)
                {

                    if (item2.LANIPAddr == model.LanIPAddr
                        && item2.ConnectPortNum == model.ConnectPortNum)
                    {
                        model1 = item2;
                    
                    }
                }
            if (!model.IsEnable)
            {
                StaticInfoUtils.removeDeviceModel(model1);
            }
            else
            {
                StaticInfoUtils.saveDeviceModel(model1);
            }
        }

        public override void Dispose()
        {
            
        }

        public override void OKClick(IDialogParameters dp)
        {
            this.DialogResult = new DialogResult(ButtonResult.OK);
            ExecuteAllCommand();
        }

    }
}
