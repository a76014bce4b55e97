/*
 * Drives a device unlock dialog: it checks the entered user name and password, authenticates them
 * over HTTP, then sends an unlock message to the device and waits for its acknowledgement on a
 * Prism event. OKClick validates, UserLogin posts to the authentication endpoint, and UnLookDevice
 * switches the UI to unlocking, starts a timeout timer and subscribes to the ack event before
 * sending. Whichever comes first, DataReceive_UnLockAckEvents or TimeOut_Elapsed, settles the UI
 * state. The timer and _lastTime are shared between these steps and are replaced on each unlock
 * attempt.
 */
using AppHelper;
using DevOperate;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Timers;

namespace Mconsole.Modules.ViewModel
{
    public partial class DeviceLockViewModel : WinViewModelBase
    {
        readonly IDialogService _dialogService;
        readonly IEventAggregator _eventAggregator;

        public DeviceLockViewModel(IDialogService dialogService, IEventAggregator eventAggregator)
        {

            this._dialogService = dialogService;
            this._eventAggregator = eventAggregator;
        }


        private string _passWord;

        public string PassWord
        {
            get { return _passWord; }
            set { SetProperty(ref _passWord, value); }
        }

        private string _user;

        public string User
        {
            get { return _user; }
            set { SetProperty(ref _user, value); }
        }

        private string _watermark;

        public string Watermark
        {
            get { return _watermark; }
            set { SetProperty(ref _watermark, value); }
        }

        private bool _userVisible;

        public bool UserVisible
        {
            get { return this._dataProcessor.LockUserName; }
            set { SetProperty(ref _userVisible, value); }
        }

        private int _maxLength;

        public int MaxLength
        {
            get { return _maxLength; }
            set { SetProperty(ref _maxLength, value); }
        }

        /// <summary>
        /// Runs on each opening: the password is cleared, and when the lock uses a user name the
        /// user field is shown and pre-filled; otherwise the prompt asks for a password or an RFID
        /// UID.
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            this.PassWord = "";
            if (this._dataProcessor.LockUserName)
            {
                this.Watermark = "请输入密码";
                this.UserVisible = true;
                this.User = "admin0";
            }
            else
                this.Watermark = "请输入密码或RFID-UID";

            // Only lengths from 1 to 499 are taken, so a configured 600 or 0 both set MaxLength to
            // 0.
            if (this._dataProcessor.LockMaxUIDLength > 0 && this._dataProcessor.LockMaxUIDLength < 500)
                this.MaxLength = this._dataProcessor.LockMaxUIDLength;
            else this.MaxLength = 0;
        }



        private Timer _timeOut;
        DateTime _lastTime; // 最后一次发送解锁业务时间
        /// <summary>
        /// The check needs more than Interval + 5000 ms since _lastTime, which is over 10000 ms
        /// with the 5000 ms interval set in UnLookDevice, so the tick at about 5 s never ends the
        /// wait.
        /// </summary>
        private void TimeOut_Elapsed(object sender, ElapsedEventArgs e)
        {

            var dif = DateTime.Now - _lastTime;
            if (dif.TotalMilliseconds > this._timeOut.Interval + 5000)
            {
                // 超时，提示UI解锁失败
                this._timeOut.Stop();
                this._eventAggregator.GetEvent<DataReceive_UnLockAckEvents>().Unsubscribe(DataReceive_UnLockAckEvents);
                RefreshUI(UiState.Locking);
            }
        }
        /// <summary>
        /// A nonzero unlock_result is a failure that clears the password and returns the UI to
        /// locked; zero unlocks, drops the subscription and runs ReturnAction. The timer stops
        /// first in both cases so a later tick cannot override this result.
        /// </summary>
        private void DataReceive_UnLockAckEvents(string key, DeviceLock_UnlockAck unLockAck)
        {
            //  解锁失败
            this._timeOut.Stop();
            if (unLockAck.unlock_result != 0)
            {
                this.PassWord = "";
                RefreshUI(UiState.Locking);
            }
            //  解锁成功
            else
            {
                RefreshUI(UiState.UnLock);
                this._eventAggregator.GetEvent<DataReceive_UnLockAckEvents>().Unsubscribe(DataReceive_UnLockAckEvents);
                this.ReturnAction?.Invoke();
            }
        }







        /// <summary>
        /// The user name is checked only when the lock uses one; the password is always required.
        /// </summary>
        public override void OKClick(IDialogParameters dp)
        {

            if (this._dataProcessor.LockUserName && string.IsNullOrWhiteSpace(User))
            {
                this.Tips = $"用户名不能为空。";
            }
            else if (string.IsNullOrWhiteSpace(PassWord))
            {
                this.Tips = $"密码不能为空。";
            }
            else this.UserLogin();
        }

        private async void UserLogin()
        {

            var paramsm = new Dictionary<string, object>();
            // Without a user name lock the UserName field is sent as an empty string.
            paramsm.Add("UserName", this._dataProcessor.LockUserName ? this.User : "");
            paramsm.Add("Password", this.PassWord);

            var httpResult = await this._deviceProxy.SendRequest(HttpMethod.POST, "/api/authentication", paramsm);
            if (httpResult.Code == 200)
            {
                string token = httpResult.Data.ToString();
                UnLookDevice();
            }
            else
            {
                // Status 500 is shown as a server timeout; any other non-200 code as a wrong
                // account or password.
                this.Tips = httpResult.Code == 500 ? "连接服务器超时" : "账号或密码错误";
            }
        }



        private void UnLookDevice()
        {
            try
            {
                RefreshUI(UiState.Unlocking);

                this._lastTime = DateTime.Now;
                this._timeOut = new Timer() { Interval = 5000 }; // 解锁过程超时时间，超时后UI继续锁定状态
                this._timeOut.Elapsed += TimeOut_Elapsed;
                this._timeOut.Start();

                // Unsubscribing before subscribing keeps one handler when the user retries, so one
                // ack is not handled twice.
                this._eventAggregator.GetEvent<DataReceive_UnLockAckEvents>().Unsubscribe(DataReceive_UnLockAckEvents);
                this._eventAggregator.GetEvent<DataReceive_UnLockAckEvents>().Subscribe(DataReceive_UnLockAckEvents);
                // The password text goes out as the card ID, so a typed RFID UID reaches the
                // device through this field.
                this._deviceProxy.Send(new DevLock_UnLockSend() { CardIDInfo = this.PassWord });
            }
            catch (Exception ex)
            {
                // If any step throws, the subscription is removed and the UI goes back to locked
                // with the exception message.
                this._eventAggregator.GetEvent<DataReceive_UnLockAckEvents>().Unsubscribe(DataReceive_UnLockAckEvents);
                this.Tips = ex.Message;
                RefreshUI(UiState.Locking);
            }
        }

        public override bool CanCloseDialog()
        {
            return true;
        }
    }
}
