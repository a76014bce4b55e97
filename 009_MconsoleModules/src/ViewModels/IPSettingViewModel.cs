/*
 * Runs the change-IP dialog and sends the address, mask and gateway from DeviceInfo to the
 * selected device through IPUpdateOpr. On opening, it takes the device passed as "Dev" and fills
 * the combo box with every known device. On OK, OKClick shows a loading dialog, closes this dialog
 * and then awaits UpdataIP. UpdataIP drives a progress thread through the shared isupdate flag
 * while the update runs. IPUpdateOpr reports back through IpSettingResultEvent, and after a
 * successful update DisposeConnect drops the old connection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevOperate;
using Prism.Services.Dialogs;
using System.Windows;
using Prism.Events;
using Mconsole.Modules.Models.Win;
using Mconsole.Commom.Resource.Lang;
using Mconsole.Commom.EventAggregators;
using Mconsole.Modules.Dialog;
using Mconsole.Commom.Models;
using Mconsole.Commom.Communication.NetworkModule;



namespace Mconsole.Modules.ViewModels
{
    public class IPSettingViewModel : WinViewModelBase
    {

        private readonly IDialogService _dialogService;
        private readonly IEventAggregator _eventAggregator;
        private System.Collections.ObjectModel.ObservableCollection<ComboxItemLangStr> _cobList;
        public System.Collections.ObjectModel.ObservableCollection<ComboxItemLangStr> CobList
        {
            get { return _cobList; }
            set { SetProperty(ref _cobList, value); }
        }

        private ComboxItemLangStr _selectMode;
        public ComboxItemLangStr SelectMode
        {
            get { return _selectMode; }
            set { SetProperty(ref _selectMode, value); }
        }
        private DeviceInfoModel _deviceInfo = new DeviceInfoModel();
        public DeviceInfoModel DeviceInfo
        {
            get { return _deviceInfo; }
            set { SetProperty(ref _deviceInfo, value); }
        }

        /// <summary>
        /// Set true when an update starts. The progress thread loops only while it is true, and
        /// DisposeConnect, CancelClick and the failure paths clear it to stop that thread.
        /// </summary>
        private bool isupdate;
        /// <summary>
        /// The device being changed. It comes from the "Dev" dialog parameter or, if that is null,
        /// is looked up by the selected name in UpdataIP.
        /// </summary>
        private DevOperate.NetDev currentNetDev;
        private IPUpdateOpr _ipUpdateHelper;
        public IPSettingViewModel(IDialogService dialogService, IEventAggregator eventAggregator)
        {
            _dialogService = dialogService;
            _eventAggregator = eventAggregator;
            _ipUpdateHelper = new IPUpdateOpr(IpSettingResultEvent);
        }
        /// <summary>
        /// 创建下拉框内容
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<ComboxItemLangStr> CreateComboxItemData()
        {
            ObservableCollection<ComboxItemLangStr> comboxItems = new ObservableCollection<ComboxItemLangStr>();
            // Each entry shows "name (ip)" but keeps only the device name as Value, which UpdataIP
            // uses to find and address the device. A null device list yields an empty collection.
            if (DevOperate.DevManager.GetDevices() != null)
            {
                foreach (var d in DevOperate.DevManager.GetDevices())
                {
                    comboxItems.Add(new ComboxItemLangStr()
                    {
                        Key = d.DeviceName + " (" + d.IP + ")",
                        Value = d.DeviceName
                    });
                }
            }
            return comboxItems;
        }
        public async override void OKClick(IDialogParameters parameter)
        {
            try
            {
                LoadingCircleDialogHelper.ShowLoadingDialog("0%|5" + ResourceManager.GetSysResource("启动视图配置"));
                // Holds for two seconds without blocking the UI thread before the dialog is
                // closed.
                await Task.Run(() => { Thread.Sleep(TimeSpan.FromSeconds(2)); });
                _eventAggregator.GetEvent<PopRequestEvent>().Publish(new DialogResult(ButtonResult.OK, parameter));
                // This dialog is closed before the update starts. From here on the loading dialog
                // is the only feedback, while the rest of this method keeps running on this view
                // model.
                RaiseRequestClose(new DialogResult(ButtonResult.OK, parameter));


                // On success, the loading dialog closes after the delay held in the SDelay
                // application resource, and then the success message appears. On failure, every
                // open LoadingCircleDialog is first passed a status string through WriteCNommand.
                if (await UpdataIP())
                    LoadingCircleDialogHelper.CloseLoadingDialog(Convert.ToInt32(Application.Current.Resources["SDelay"]), () =>
                    {
                        DialogHelper.ShowDialog("SettingtSuccessed");
                    });
                else
                {
                    foreach (var item in Application.Current.Windows)
                    {
                        if (item is LoadingCircleDialog)
                        {
                            ((LoadingCircleDialog)item).WriteCNommand("个设备|设置失败");
                        }
                    }
                    LoadingCircleDialogHelper.CloseLoadingDialog(Convert.ToInt32(Application.Current.Resources["SDelay"]), () =>
                    {
                        DialogHelper.ShowErr(ResourceManager.GetSysResource("IpSetting_UpdateIpEndErr"));
                    });
                }
            }
            catch (Exception ex)
            {
                LoadingCircleDialogHelper.CloseLoadingDialog();
                DialogHelper.ShowErr(ex.Message + ", " + ResourceManager.GetSysResource("IpSetting_UpdateIpEndErr"));
            }
        }
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // If this is null, UpdataIP later falls back to finding the device by the selected
            // combo name.
            currentNetDev = parameters.GetValue<NetDev>("Dev");
            CobList = CreateComboxItemData();
        }
        /// <summary>
        /// Callback from IPUpdateOpr. On success it writes the new address into the cached device.
        /// On failure it stops the progress thread.
        /// </summary>
        void IpSettingResultEvent(bool result, DevOperate.IPParam data)
        {
            try
            {
                if (result == true)
                {
                    currentNetDev.IP = data.IPAdrees;
                    currentNetDev.SubnetMask = data.Subnet;
                    currentNetDev.Gateway = data.Dgatway;

                }
                else
                {
                    isupdate = false;
                    foreach (var item in Application.Current.Windows)
                    {
                        if (item is LoadingCircleDialog)
                        {
                            ((LoadingCircleDialog)item).WriteCNommand("设置完成");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isupdate = false;
                DisposeConnect();
            }
        }
        /// <summary>
        /// Returns true only when UpdateIp reports EnumErrorCode.Success. Any exception, including
        /// one from a null SelectMode, is shown as an error and returns false.
        /// </summary>
        private async Task<bool> UpdataIP()
        {
            try
            {
                isupdate = true;
                new Thread(() =>
                {
                    byte index = 1;
                    // Progress ticks once a second, at most 19 times. index runs from 2 to 20, and
                    // the value is 5 + round(index*95/20): index 2 gives 5+10=15 and index 20
                    // gives 100. Clearing isupdate ends the loop at the next tick.
                    while (isupdate && index < 20)
                    {
                        index++;
                        Thread.Sleep(1000);
                        LoadingCircleDialogHelper.LoadingDialogVM.CurrentValue = 5 + Convert.ToInt32(index * 95.0 / 20);
                        LoadingCircleDialogHelper.LoadingDialogVM.printText = "%|" + ResourceManager.GetSysResource("正在设置Ip信息");

                    }
                }).Start();
                // Used only when no device came with the dialog. It picks the first device whose
                // name equals the selected combo value and stays null if none matches.
                currentNetDev ??= DevOperate.DevManager.GetDevices().FirstOrDefault(d => d.DeviceName == SelectMode.Value);
                var result = await _ipUpdateHelper.UpdateIp(SelectMode.Value, new DevOperate.IPParam()
                {
                    Dgatway = DeviceInfo.Dgatway,
                    IPAdrees = DeviceInfo.IPAdrees,
                    Subnet = DeviceInfo.Subnet
                });
                if (result.Result == EnumErrorCode.Success)
                {
                    // Waits five seconds without blocking while the device restarts or
                    // picks up the new address, then the old connection is dropped.
                    await Task.Delay(5000);//修改IP地址后需重启或重新获取IP
                    this.DisposeConnect();
                    return true;
                }
                return false;


            }
            catch (Exception ex)
            {
                isupdate = false;
                DisposeConnect();
                DialogHelper.ShowErr(ex.Message);
                return false;
            }

        }
        /// <summary>
        /// Stops the progress thread, then asks DevManager's connect handler to disconnect the
        /// device registered under currentNetDev.Key. It does nothing more if there is no current
        /// device or no device under that key.
        /// </summary>
        private void DisposeConnect()
        {
            this.isupdate = false;
            if (currentNetDev == null)
                return;
            var dev = DevOperate.DevManager.GetDevice(currentNetDev.Key);
            if (dev == null)
                return;
            DevOperate.DevManager.HanldDevConnect?.Invoke(DevOperate.EnumDevConnectState.Disconnect, dev);
        }

        /// <summary>
        /// Cancelling also clears isupdate, so a running progress thread ends at its next tick.
        /// </summary>
        public override void CancelClick(string Key)
        {
            base.CancelClick(Key);
            isupdate = false;
        }
        private void CloseLoad()
        {
            var view = System.Windows.Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window.GetType() == typeof(LoadingCircleDialog) && window.IsActive);
            if (view != null)
            {
                view.Close();
            }
        }
    }
}
