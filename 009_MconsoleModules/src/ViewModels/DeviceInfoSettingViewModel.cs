/*
 * Backs the device information dialog. When the dialog opens, it loads the current device's
 * network, login and lock fields into DeviceInfo and the section flags into FunctionShow. Each
 * button then passes an action name through UpdataCommand to one device operation. Password change
 * and panel lock send a dictionary to the device over HTTP and compare the reply with a fixed
 * success string. Remote lock sends a lock message on a background thread and waits for an
 * acknowledgement event. IP change runs an IPUpdateOpr whose completion event writes the new
 * addresses back into the device record. Every operation targets the device keyed by
 * StoreConfig.CurrentFile.
 */
using DevOperate;
using Mconsole.Commom.Communication.NetworkModule;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Framework;
using Mconsole.Modules.Models;
using Mconsole.Modules.Models.Win;
using Newtonsoft.Json;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.ViewModels
{
    public partial class DeviceInfoSettingViewModel : WinViewModelBase
    {
        /// <summary>
        /// Nothing is set up here; DeviceInfo and FunctionShow stay null until OnDialogOpened runs.
        /// </summary>
        public DeviceInfoSettingViewModel()
        {
        }
        DeviceInfoModel _deviceInfo;
        /// <summary>
        /// OnDialogOpened assigns this from the device record's devOperare after filling in
        /// defaults, and the IP, password and login actions read their inputs from it.
        /// </summary>
        public DeviceInfoModel DeviceInfo
        {
            get { return _deviceInfo; }
            set { SetProperty(ref _deviceInfo, value); }
        }

        AsyncCommand<string> _updataCommand;
        /// <summary>
        ///  任务命令
        /// </summary>
        public AsyncCommand<string> UpdataCommand
        {
            get
            {
                if (_updataCommand == null)
                    _updataCommand = new AsyncCommand<string>(UpdataClick);
                return _updataCommand;
            }
        }

        DeviceInfoShowModel _functionShow;
        public DeviceInfoShowModel FunctionShow { get { return _functionShow; } set { SetProperty(ref _functionShow, value); } }
        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="paramer"></param>
        /// <returns></returns>
        private async Task UpdataClick(string paramer)
        {
            try
            {
                switch (paramer)
                {
                    // UsernameReset runs the user password change, while PasswordReset runs the
                    // operate-lock reset; the mapping crosses the names.
                    case StringConst.UsernameReset:
                        await ResetUserPassword();
                        break;
                    case StringConst.PasswordReset:
                        ResetOperateLock();
                        break;
                    case StringConst.Lock:
                        // 0x01 asks the panel to lock and 0x02 to unlock. PanelLockUnlock checks
                        // only for 0x01, so it handles any other value as an unlock.
                        PanelLockUnlock(0x01);
                        break;
                    case StringConst.UnLock:
                        PanelLockUnlock(0x02);
                        break;
                    // PC and UnPC use the device message channel and wait for an acknowledgement,
                    // unlike Lock and UnLock, which go over HTTP.
                    case StringConst.PC:
                        //发送锁定
                        DeviceLock();
                        break;
                    case StringConst.UnPC:
                        //发送解锁
                        DeviceUnLock();
                        break;
                    case StringConst.IPSetting:
                        UpdataIP();
                        break;
                }

            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// 是否需要登录
        /// </summary>
        private void IsLongin()
        {
            // Copies the login switch from the bound fields into the device record's defmess.
            DlDevice dlDevice = DevEditData.SwitchDevice(StoreConfig.CurrentFile);
            dlDevice.defmess.IsLongin = DeviceInfo.IsLongin;
        }
        /// <summary>
        /// 重置用户密码
        /// </summary>
        private async Task ResetUserPassword()
        {
            // The request is type 0 with user name, old and new password and the device IP.
            // ConfirmPassword is not sent and is only cleared on success.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["type"] = 0;
            dict["username"] = DeviceInfo.UserName;
            dict["oldpwd"] = DeviceInfo.OldPassword;
            dict["newpwd"] = DeviceInfo.NewPassword;
            dict["ipaddr"] = HttpHelper.Instance.GetIP(StoreConfig.CurrentFile);
            try
            {
                Mconsole.Commom.Model.HttpResult httpResult = new Mconsole.Commom.Model.HttpResult();
                string jsonResponse = await httpResult.HttpSend(StoreConfig.CurrentFile, dict);
                // A null reply and any reply other than the exact success text both show the same
                // PasswordBegin warning, and the fields are kept for another try.
                if (jsonResponse == null )
                {
                    //错误返回
                    MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxWarning, StoreConfig.PasswordBegin);
                    return;
                }
                else
                {
                    // The comparison is an exact string match, so a reply with the same content
                    // but different spacing or key order counts as failure.
                    if (jsonResponse == "{\"statu\":\"success\"}")
                    {
                        DeviceInfo.OldPassword = "";
                        DeviceInfo.NewPassword = "";
                        DeviceInfo.ConfirmPassword = "";
                        MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxUpdateSuccess, StoreConfig.UpdateSuccessful);
                        return;
                    }
                    else
                    {
                        MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxWarning, StoreConfig.PasswordBegin);
                        return;
                    }
                }
            }
            catch(SystemException)
            {
                HttpHelper.Instance.DisConnect(StoreConfig.CurrentFile);
                Cl_Global.SetDevDisconnect(StoreConfig.CurrentFile);
            }
            catch
            {
            }
            
        }
        /// <summary>
        /// 向集控端发送锁定控制
        /// </summary>
        /// <param name="IsLock"></param>
        private async Task PanelLockUnlock(int IsLock)
        {
            // The Lock value is sent as given (0x01 or 0x02), together with the device IP.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["Lock"] = IsLock;
            dict["ipaddr"] = HttpHelper.Instance.GetIP(StoreConfig.CurrentFile);
            try
            {
                Mconsole.Commom.Model.HttpResult httpResult = new Mconsole.Commom.Model.HttpResult();
                string jsonResponse = await httpResult.HttpSend(StoreConfig.CurrentFile, dict);
                // On failure, PanelLock goes back to the state it had before the request: false
                // after a failed lock and true after a failed unlock. The toggle bound to it
                // therefore springs back.
                if (jsonResponse == null || jsonResponse != "{\"statu\":\"success\"}")
                {
                    //错误返回
                    if (IsLock == 0x01)
                    {
                        MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxWarning, StoreConfig.LockBegin);
                        FunctionShow.PanelLock = false;
                    }
                    else
                    {
                        MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxWarning, StoreConfig.UnLockBegin);
                        FunctionShow.PanelLock = true;
                    }
                    return;
                }
                else
                {
                    if (IsLock == 0x01)
                    {
                        // The stored LockFlag is read again by OnDialogOpened. There, a LockFlag
                        // of 1 sets PanelLock to false and switches the HTTP state off.
                        DevEditData.SwitchDevice(StoreConfig.CurrentFile).defmess.LockFlag = 0x01;
                        MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxUpdateSuccess, StoreConfig.LockSuccessful);
                    }
                    else
                    {
                        DevEditData.SwitchDevice(StoreConfig.CurrentFile).defmess.LockFlag = 0x00;
                        MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxUpdateSuccess, StoreConfig.UnLockSuccessful);
                    }
                    return;
                }
            }
            catch(SystemException)
            {
                HttpHelper.Instance.DisConnect(StoreConfig.CurrentFile);
                Cl_Global.SetDevDisconnect(StoreConfig.CurrentFile);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 复位操作密码
        /// </summary>
        private void ResetOperateLock()
        {
            string uriString = "http://" + HttpHelper.Instance.GetIP(StoreConfig.CurrentFile) + "/PASSWORD.INI";
            Uri apiUri = new Uri(uriString);
            try
            {
                HttpWebRequest request = HttpClientPost.CreatePostHttpRequest(apiUri);
                HttpWebResponse response;
                response = (HttpWebResponse)request.GetResponse();
                // A response other than 200 returns without any message.
                // HttpWebRequest.GetResponse throws WebException for error status codes, and the
                // SystemException catch then marks the device disconnected.
                if (response == null || response.StatusCode != HttpStatusCode.OK)
                {
                    //错误返回
                    return;
                }
                else
                {
                    MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxUpdateSuccess, StoreConfig.PasswordResetSuccessful);
                }
            }
            catch(SystemException ex)
            {
                HttpHelper.Instance.DisConnect(StoreConfig.CurrentFile);
                Cl_Global.SetDevDisconnect(StoreConfig.CurrentFile);
            }
            catch
            {
            }
        }
        #region 远程锁定设置
        private void DeviceLock()
        {
            // If the HTTP state for this device is on, StopLock is cleared and the state is
            // switched off before the lock message is sent.
            if (HttpHelper.Instance.GetStates(StoreConfig.CurrentFile))
            {
                StoreConfig.StopLock = false;
                HttpHelper.Instance.SetStates(StoreConfig.CurrentFile, false);
            }
            var device = DevEditData.SwitchDevice(StoreConfig.CurrentFile);
            // Removing the handler first means that a handler left from an earlier run is not
            // attached a second time when LockOperate subscribes again.
            StoreConfig.DeviceLockSetAckEvents -= DataReceive_DeviceLockSetAckEvents;
            // An offline device gets nothing: no thread is started and no message is shown.
            if (device.isONLine)
            {
                Thread _sendOperByteThread = new Thread(() => LockOperate(true));
                _sendOperByteThread.IsBackground = true;
                _sendOperByteThread.Start();
            }
        }
        /// <summary>
        /// Mirrors DeviceLock but starts LockOperate(false). It clears StopLock, not StopUnLock.
        /// </summary>
        private void DeviceUnLock()
        {
            if (HttpHelper.Instance.GetStates(StoreConfig.CurrentFile))
            {
                StoreConfig.StopLock = false;
                HttpHelper.Instance.SetStates(StoreConfig.CurrentFile, false);
            }
            var device = DevEditData.SwitchDevice(StoreConfig.CurrentFile);
            StoreConfig.DeviceLockSetAckEvents -= DataReceive_DeviceLockSetAckEvents;
            if (device.isONLine)
            {
                Thread _sendOperByteThread = new Thread(() => LockOperate(false));
                _sendOperByteThread.IsBackground = true;
                _sendOperByteThread.Start();
            }
        }
        /// <summary>
        /// Runs on the background thread. It sends lock set info (0x01 lock, 0x02 unlock), then, if
        /// the device is still online, subscribes the acknowledgement handler and starts the data
        /// transfer. The handler stays subscribed from the subscription until the transfer call
        /// returns, and it also removes itself when an acknowledgement arrives.
        /// </summary>
        void LockOperate(bool Islock)
        {

            if (Islock)
            {
                //保存锁定
                Framework.Message.Instance.DeviceLockSetInfoSend(StoreConfig.CurrentFile, 0x01);
            }
            else
            {
                //保存解锁
                Framework.Message.Instance.DeviceLockSetInfoSend(StoreConfig.CurrentFile, 0x02);
            }
            var device = DevEditData.SwitchDevice(StoreConfig.CurrentFile);
            if (device.isONLine)
            {
                try
                {
                    StoreConfig.DeviceLockSetAckEvents += DataReceive_DeviceLockSetAckEvents;
                    Thread.Sleep(100);
                    // The lock transfer is skipped when StopLock is set, and the unlock transfer
                    // when StopUnLock is set; the handler is still removed afterwards.
                    if (Islock && !StoreConfig.StopLock)
                        Framework.Message.Instance.DataDownloadTransfer(StoreConfig.CurrentFile);
                    else if (!Islock && !StoreConfig.StopUnLock)
                        Framework.Message.Instance.DataDownloadTransfer(StoreConfig.CurrentFile);
                    StoreConfig.DeviceLockSetAckEvents -= DataReceive_DeviceLockSetAckEvents;
                }
                catch(SystemException ex)
                {
                    HttpHelper.Instance.DisConnect(StoreConfig.CurrentFile);
                    Cl_Global.SetDevDisconnect(StoreConfig.CurrentFile);
                }
                catch
                {
                }
            }
        }
        #endregion
        #region IP修改

        /// <summary>
        /// This is async void, so exceptions here bypass UpdataClick's catch. After the modify
        /// call succeeds, the requested settings are checked for a conflict.
        /// </summary>
        private async void UpdataIP()
        {
            NetDev netDev = new NetDev();
            netDev.ip = DeviceInfo.IP;
            netDev.mask = DeviceInfo.NetMask;
            netDev.gw = DeviceInfo.GateWay;
            netDev.MAC = DeviceInfo.MAC;
            // Each IP change creates a new helper and subscribes IpSettingResultEvent to its
            // completion. The field keeps only the latest helper, which is the one OnDialogClosed
            // disposes.
            _ipUpdateHelper = new IPUpdateOpr();
            _ipUpdateHelper.IsLocked = true;
            _ipUpdateHelper.DoFinshed += IpSettingResultEvent;
            // Cleared before the change so that a signal left from an earlier success is not taken
            // as this run's result.
            saveDone.Reset();
            await _ipUpdateHelper.ModifyDeviceIP(netDev);
            Thread.Sleep(100);
            // WaitOne(0) checks without blocking whether IpSettingResultEvent has already reported
            // success. If it has, the conflict check also runs with the settings that were
            // requested.
            if (saveDone.WaitOne(0))
                IPSettingResut(netDev);
        }
        NetDev currentNetDev;
        /// <summary>
        /// Set by IpSettingResultEvent on success and read by UpdataIP.
        /// </summary>
        ManualResetEvent saveDone = new ManualResetEvent(false);
        IPUpdateOpr _ipUpdateHelper;
        /// <summary>
        /// 设置IP结果处理
        /// </summary>
        /// <param name="result">设备设置返回的结果</param>
        /// <param name="data">设置的信息</param>
        private void IpSettingResultEvent(bool result, IPParam data)
        {
            // On failure, only BurnEndCallback is called with Error; the stored addresses and the
            // page stay unchanged.
            if (result == false)
            {
                //配置失败--
                StoreConfig.BurnEndCallback?.Invoke(StoreConfig.CurrentFile, StoreConfig.BurnContent, DataBackState.Error, "");
                return;
            }
            // Set before the dispatcher work so that UpdataIP can see success even while the UI
            // update is still pending.
            saveDone.Set();
            // Dispatcher.Invoke blocks the calling thread until the UI work finishes. That work
            // refreshes the related info, stores the new IP, mask and gateway, runs the conflict
            // check with relatedinfo.CurrentNetDev, and raises the change and burn-end callbacks.
            Application.Current.Dispatcher.Invoke(() =>
            {
                //页面显示
                DeviceInfoUpdata();
                //history
                DlDevice currentDevMess = DevEditData.SwitchDevice(StoreConfig.CurrentFile);
                currentDevMess.relatedinfo.IPAddr0 = DeviceInfo.IP;
                currentDevMess.relatedinfo.Mask0 = DeviceInfo.NetMask;
                currentDevMess.relatedinfo.Gw0 = DeviceInfo.GateWay;
                //弹窗  判断地址是否有冲突
                IPSettingResut(currentDevMess.relatedinfo.CurrentNetDev);
                UpdataParameterChanged?.Invoke(DeviceInfo);
                StoreConfig.BurnEndCallback?.Invoke(StoreConfig.CurrentFile, StoreConfig.BurnContent, DataBackState.Success, "");
            });

        }
        private void IPSettingResut(NetDev netDev)
        {
            if (netDev != null)
            {
                if (currentNetDev == null)
                {
                    currentNetDev = netDev;
                }
                if (currentNetDev.ip == "0.0.0.0")
                {
                    currentNetDev = netDev;
                }
                if (netDev == currentNetDev)
                {
                    MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxSuccess, StoreConfig.RecallIPSettingSucc);
                }
                else if (currentNetDev.ip == netDev.ip && currentNetDev.ip != "0.0.0.0")
                {
                    // Because this branch requires equal ips, Replace swaps in the same address.
                    // The only effect is that CurrentFile becomes lower case when it contains the
                    // ip.
                    if (StoreConfig.CurrentFile.ToLower().Contains(netDev.ip))
                    {
                        StoreConfig.CurrentFile = StoreConfig.CurrentFile.ToLower().Replace(currentNetDev.ip, netDev.ip);
                    }
                    // The named DevReferEntity is resolved from the container, and its refresh is
                    // started without waiting, so the conflict box shows while the refresh runs.
                    DevReferEntity devReferEntity = AppInstance.Instance.Container.Resolve<DevReferEntity>("DevReferEntity");
                    _ = devReferEntity.RefreshAsync();
                    MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxConflict, StoreConfig.IPConflict);
                    UpdataParameterChanged?.Invoke(DeviceInfo);
                    StoreConfig.BurnEndCallback?.Invoke(StoreConfig.CurrentFile, StoreConfig.BurnContent, DataBackState.Success, "");
                }
            }
        }
        private void DeviceInfoUpdata()
        {
            // If the current device object is an IDevice whose no is 0x01, its related info is
            // reloaded for CurrentFile. Any other no is only set to 0x01, without a reload, so the
            // reload happens from the next call onward.
            if (DevEditData.currFileDevObj is IDevice)
            {
                IDevice device = DevEditData.currFileDevObj as IDevice;
                if (device.no == 0x01)
                {
                    DevEditData.SetRelatedInfo(StoreConfig.CurrentFile);
                }
                else
                {
                    device.no = 0x01;
                }
            }
        }
        #endregion
        /// <summary>
        /// 初始化时注册
        /// </summary>
        /// <param name="parameters"></param>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // TakeCurrent runs first so that currFileDevObj is this file's device. It must be a
            // DlDevice; otherwise dlDevice is null and the first member access throws
            // NullReferenceException.
            DevEditData.TakeCurrent();
            // The HTTP state starts on and is switched off again below when the device is not a
            // w200 or its LockFlag is 1.
            HttpHelper.Instance.SetStates(StoreConfig.CurrentFile, true);
            FunctionShow = new DeviceInfoShowModel();
            DeviceInfoSettingViewModel deviceInfoSettingViewModel = this;
            DlDevice dlDevice = DevEditData.currFileDevObj as DlDevice;

            // PanelLock is false when w200Flag is false or LockFlag is 1, and true only for a w200
            // device whose LockFlag is not 1.
            if (!dlDevice.w200Flag || dlDevice.defmess.LockFlag == 1)
            {
                HttpHelper.Instance.SetStates(StoreConfig.CurrentFile, false);
                deviceInfoSettingViewModel.FunctionShow.PanelLock = false;
            }
            else
            {
                deviceInfoSettingViewModel.FunctionShow.PanelLock = true;
            }
            // The IP section is shown only when relatedinfo.Erasebutton is 1.
            if (dlDevice.relatedinfo.Erasebutton == 1)
            {
                deviceInfoSettingViewModel.FunctionShow.IPSetting = true;
            }
            else
            {
                deviceInfoSettingViewModel.FunctionShow.IPSetting = false;
            }
            // w200Flag alone decides both the remote lock section and the login section.
            if (dlDevice.w200Flag)
            {
                deviceInfoSettingViewModel.FunctionShow.DevicceLock = true;
                deviceInfoSettingViewModel.FunctionShow.LonginSetting = true;
            }
            else
            {
                deviceInfoSettingViewModel.FunctionShow.DevicceLock = false;
                deviceInfoSettingViewModel.FunctionShow.LonginSetting = false;
            }

          
            dlDevice.devOperare.IP = dlDevice.relatedinfo.IPAddr0 ?? "127.0.0.1";
            dlDevice.devOperare.Mask = dlDevice.relatedinfo.Mask0 ?? "255.255.255.0";
            dlDevice.devOperare.Gateway = dlDevice.relatedinfo.Gw0 ?? "0.0.0.0"; 
            dlDevice.devOperare.DeviceName = dlDevice.DeviceName?? "models";
            dlDevice.devOperare.IsLongin = dlDevice.defmess.IsLongin??false;
            // AutoStandby takes the first element of AutoStandbyState.Value.
            dlDevice.devOperare.AutoStandby = dlDevice.defmess.AutoStandbyState.Value[0];

            // Assigned last, so the view receives DeviceInfo only after every field has been
            // filled in.
            deviceInfoSettingViewModel.DeviceInfo = dlDevice.devOperare;
            base.OnDialogOpened(parameters);
        }
        /// <summary>
        /// 关闭时释放
        /// </summary>
        public override void OnDialogClosed()
        {
            // Removes the acknowledgement handler in case a lock run is still waiting, and
            // disposes the last IP helper. The null check covers a dialog in which no IP change
            // ran.
            StoreConfig.DeviceLockSetAckEvents -= DataReceive_DeviceLockSetAckEvents;
            _ipUpdateHelper?.Dispose();
        }

        /// <summary>
        /// 释放请求检测机制
        /// </summary>
        /// <returns></returns>
        public override bool CanCloseDialog()
        {
            // With changed data, Yes saves through the DataStore kernel and closes, No discards
            // the changes, clears currentHistory and closes, and any other answer keeps the dialog
            // open. Only the No path and the unchanged path clear currentHistory.
            if (DataState == DataState.更改数据)
            {
                var result = DialogMessageBox.ShowDialog(MessageBoxType.MessageBoxWarningSave, StoreConfig.Messagecontents, "确认", "取消");
                if (result == MessageBoxResult.Yes)
                {
                    DataStore dataStore = AppInstance.Instance.Container.Resolve<DataStore>();
                    DataStoreHost = dataStore;
                    dataStore._kernel.DatabaseMessageStore(this);
                    DataState = DataState.不更改数据;
                    return true;
                }
                else if (result == MessageBoxResult.No)
                {
                    //回退
                    DataState = DataState.不更改数据;
                    DevEditData.currentHistory = null;
                    return true;
                }
                else
                    return false;
            }
            else
            {
                DevEditData.currentHistory = null;
                return true;
            }
        }


        /// <summary>
        /// Handles one lock acknowledgement. 0x01 switches the HTTP state on and shows lock
        /// success, and 0x02 switches it off and shows unlock success. Any other code toggles
        /// PanelLock; 0x03 also shows a lock or unlock error on the UI thread, chosen by
        /// StoreConfig.CurrentLockState being 1.
        /// </summary>
        private void DataReceive_DeviceLockSetAckEvents(string key, byte result)
        {
            try
            {
                // Unsubscribes before doing anything else, so each subscription handles at most
                // one acknowledgement.
                StoreConfig.DeviceLockSetAckEvents -= DataReceive_DeviceLockSetAckEvents;
                if (result == 0x01)
                {
                    //锁定
                    HttpHelper.Instance.SetStates(StoreConfig.CurrentFile, true);
                    MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxUpdateSuccess, StoreConfig.LockSuccessful);
                }
                else if (result == 0x02)
                {
                    HttpHelper.Instance.SetStates(StoreConfig.CurrentFile, false);
                    MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxUpdateSuccess, StoreConfig.UnLockSuccessful);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                {
                    if (result == 0x03)
                    {
                    //异常错误
                    if (StoreConfig.CurrentLockState == 1)
                        {
                            MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxWarning, StoreConfig.LockError);
                        }
                        else
                        {
                            MessageFactory.Instance.MessageBox(MessageBoxType.MessageBoxWarning, StoreConfig.UnLockError);
                        }

                    }
                });
                    // The toggle happens for every code other than 0x01 and 0x02, including codes
                    // for which no message is shown.
                    FunctionShow.PanelLock = !FunctionShow.PanelLock;
                }
            }
            catch(SystemException ex)
            {
                HttpHelper.Instance.DisConnect(StoreConfig.CurrentFile);
                Cl_Global.SetDevDisconnect(StoreConfig.CurrentFile);
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// Flags that control which sections of the settings dialog are shown.
    /// </summary>
    public class DeviceInfoShowModel : BindableBase
    {
        /// <summary>
        /// True only when relatedinfo.Erasebutton is 1 at dialog open.
        /// </summary>
        public bool IPSetting { get { return _IPSetting; } set { SetProperty(ref _IPSetting, value); } }
        private bool _IPSetting;

        private bool _devicceLock;
        /// <summary>
        /// 设备远程锁定
        /// </summary>
        public bool DevicceLock { get { return _devicceLock; } set { SetProperty(ref _devicceLock, value); } }
        private bool _OperatedVerification;
        /// <summary>
        /// 操作验证
        /// </summary>
        public bool OperatedVerification { get { return _OperatedVerification; } set { SetProperty(ref _OperatedVerification, value); } }
        private bool _panelLock;
        /// <summary>
        /// 面板锁定
        /// </summary>
        public bool PanelLock { get { return _panelLock; } set { SetProperty(ref _panelLock, value); } }
        private bool _longinSetting;
        /// <summary>
        /// 操作状态
        /// </summary>
        public bool LonginSetting { get { return _longinSetting; } set { SetProperty(ref _longinSetting, value); } }
        /// <summary>
        /// 休眠状态
        /// </summary>
        private bool _autoStandby;
        public bool AutoStandby { get { return _autoStandby; } set { SetProperty(ref _autoStandby, value); } }
    }
}
