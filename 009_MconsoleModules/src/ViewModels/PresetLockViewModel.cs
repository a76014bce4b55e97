/*
 * Runs a dialog that takes a preset-lock password, its confirmation and three lock-type
 * checkboxes, checks them, and sends a lock request through ProPresetLockParam. OnDialogOpened
 * subscribes the device's lock and unlock events only when a positive "count" parameter is passed,
 * and those handlers set Params.is_PresetLock and show tips. OKClick checks the input, runs the
 * keyboard step in WebPresetLock, builds the lock mask from the checkboxes, sends the request and
 * reads the per-preset replies. It clears the inputs after every send. CancelClick cancels
 * TaskService.checkPreset and clears the flag.
 */
using DevOperate;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    public partial class PresetLockViewModel : WinViewModelBase
    {
        /// <summary>
        /// 预设点锁定参数
        /// </summary>
        ProPresetLockParam PresetLock = new ProPresetLockParam();

        /// <summary>
        /// 预设点锁定可见性
        /// </summary>
        private Visibility _lockOrunlockvisibility;
        /// <summary>
        /// WebPresetLock sets this from the user's rights: Visible when any module option name
        /// contains "预设点", Hidden otherwise.
        /// </summary>
        public Visibility LockOrUnLockVisibility
        {
            get { return _lockOrunlockvisibility; }
            set { SetProperty(ref _lockOrunlockvisibility, value); }
        }

        /// <summary>
        /// 锁定密码
        /// </summary>
        private string _passWord;
        /// <summary>
        /// OKClick requires 6 to 12 characters, equality with ConfirmPassWord and no match of
        /// RegularHelper.commonWord. ReSet does not clear it, but OKClick does after each send.
        /// </summary>
        public string PassWord
        {
            get { return _passWord; }
            set { SetProperty(ref _passWord, value); }
        }


        /// <summary>
        /// 确认密码
        /// </summary>
        private string _confirmPassWord;
        public string ConfirmPassWord
        {
            get { return _confirmPassWord; }
            set { SetProperty(ref _confirmPassWord, value); }
        }

        /// <summary>
        /// 输入
        /// </summary>
        private bool _inlock;
        /// <summary>
        /// Adds 1 to the mask built by GetLockModel.
        /// </summary>
        public bool InLock
        {
            get { return _inlock; }
            set { SetProperty(ref _inlock, value); }
        }


        /// <summary>
        /// 输出
        /// </summary>
        private bool _outLock;
        /// <summary>
        /// Adds 2 to the mask built by GetLockModel.
        /// </summary>
        public bool OutLock
        {
            get { return _outLock; }
            set { SetProperty(ref _outLock, value); }
        }

        /// <summary>
        /// 路由
        /// </summary>
        private bool _routeLock;
        /// <summary>
        /// Adds 4 to the mask built by GetLockModel.
        /// </summary>
        public bool RouteLock
        {
            get { return _routeLock; }
            set { SetProperty(ref _routeLock, value); }
        }

        /// <summary>
        /// Read only by WebPresetUnLock, which does nothing while it is false; nothing in this
        /// class sets it.
        /// </summary>
        public bool Islock { get; set; }



        /// <summary>
        /// Clears the lock types and the confirmation but keeps PassWord.
        /// </summary>
        private void ReSet()
        {
            this.InLock = false;
            this.OutLock = false;
            this.RouteLock = false;
            this.ConfirmPassWord = string.Empty;
        }

        /// <summary>
        /// 对话框打开
        /// </summary>
        /// <param name="parameters"></param>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            base.OnDialogOpened(parameters);

            // int.Parse throws FormatException if "count" holds non-numeric text. When "count" is
            // missing or zero, no events are subscribed and the inputs are not reset.
            if (parameters.ContainsKey("count") && int.Parse(parameters.GetValue<string>("count")) > 0)
            {
                // All three lock events share one handler and all three unlock events share
                // another, so a handler sees only the key and result byte, not which lock type
                // replied.
                devOperator.ErrorNotifyEvent += Error;
                devOperator.OutLockEvents += DataReceive_LockEvents;
                devOperator.RouteLockEvents += DataReceive_LockEvents;
                devOperator.InLockEvents += DataReceive_LockEvents;
                devOperator.UnRouteLockEvents += DataReceive_UnLockEvents;
                devOperator.UnOutLockEvents += DataReceive_UnLockEvents;
                devOperator.UnInLockEvents += DataReceive_UnLockEvents;


                // 警告信息
                if (parameters.ContainsKey("CautionInfo"))
                {
                    ShowCautionInfo(parameters);
                }

                ReSet();
            }
        }



        #region 预设点锁定
        /// <summary>
        /// 预设点锁定
        /// </summary>
        /// <returns></returns>
        private async Task WebPresetLock()
        {
            // Sets the visibility from the user's rights, opens the NumKeyboard dialog and, on OK,
            // stores the entered text in PassWord. It shows a tip when that text is the wrong
            // length or matches the forbidden-character pattern.
            PopupTipViewModel ptvm = new PopupTipViewModel();
            Regex regex = new Regex(RegularHelper.commonWord);
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("title", Result.tips);

            //判断当前权限
            var item = _viewModelInterface.Userright.modoptionlist.Find(t => t.name.Contains("预设点"));
            if (item == null)
            {
                LockOrUnLockVisibility = Visibility.Hidden;
            }
            else
            {
                LockOrUnLockVisibility = Visibility.Visible;
            }

            // "title" was just added, so this branch always runs; removing an absent "msgs" key
            // returns false and does not throw.
            if (keyValues.ContainsKey("title"))
            {
                keyValues.Remove("msgs");
                keyValues.Add("msgs", PassWord);
            }
            else
            {
                keyValues.Add("msgs", PassWord);
            }
            await dialogService.ShowDialogAsync("NumKeyboard", new DialogParameters(), result =>
            {
                if (result.Result == ButtonResult.OK)
                {
                    PassWord = result.Parameters.GetValue<string>("msg");
                    if (PassWord.Length < 6 || PassWord.Length > 12)
                    {
                        keyValues.Remove("msgs");
                        keyValues.Add("msgs", "预设点锁定密码长度在6至12位，请重新输入。");
                        ptvm.dia(keyValues);
                    }
                    else if (regex.IsMatch(PassWord))
                    {
                        keyValues.Remove("msgs");
                        keyValues.Add("msgs", "预设点锁定密码不能有非法字符，请重新输入");
                        ptvm.dia(keyValues);
                    }
                }
            });
        }

        /// <summary>
        /// 预设点解锁
        /// </summary>
        /// <returns></returns>
        private async Task WebPresetUnLock()
        {
            // Returns at once unless Islock is set; otherwise it only builds a local tip
            // dictionary.
            if (!Islock)
            {
                return;
            }

            PopupTipViewModel ptvm = new PopupTipViewModel();
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("title", Result.tips);

            if (keyValues.ContainsKey("title"))
            {
                keyValues.Remove("msgs");
                keyValues.Add("msgs", "预设点解锁中");
            }
            else
            {
                keyValues.Add("msgs", "预设点解锁中");
            }
        }
        #endregion


        /// <summary>
        /// Each checked type adds its bit: InLock with RouteLock gives 1+4=5, and all three give 7.
        /// OKClick rejects the all-clear case (0) before calling this.
        /// </summary>
        private byte GetLockModel()
        {
            byte lockmodel = 0;
            if (InLock)
            {
                lockmodel += 1;
            }
            if (OutLock)
            {
                lockmodel += 2;
            }
            if (RouteLock)
            {
                lockmodel += 4;
            }

            return lockmodel;
        }


        /// <summary>
        /// 预设点锁定取消按钮
        /// </summary>
        public override void CancelClick(string key)
        {
            base.CancelClick(key);
            // Cancels the pending preset check before clearing the lock flag, so the dialog closes
            // with no check left running.
            this.TaskService.checkPreset.Cancel();
            this.Params.is_PresetLock = false;
            ReSet();
        }

        /// <summary>
        /// The preset number from the last lock event that replaced the tip; it is compared as a
        /// string with incoming keys.
        /// </summary>
        private int _presetNo { get; set; }
        #region 预设点锁定


        private void DataReceive_LockEvents(string key, byte result)
        {
            this.Params.is_PresetLock = true;
            string msg = "预设点锁定中";

            // Runs only when checkPreset.key parses and the event key differs from the stored
            // number. Example: stored 0, key "3", checkPreset.key "3": the open PopupTip is
            // dismissed and 3 is stored, so a later event with key "3" keeps the tip.
            if (int.TryParse(this.TaskService.checkPreset.key, out var _key) && key != this._presetNo.ToString())
            {
                var t = DialogService.Instanse.Dismiss("PopupTip");
                this._presetNo = _key;
            }
            // The tip text is passed as "$"-separated key=value pairs.
            this.checktask(false, () => new PopupTipViewModel().dia($"title={Result.tips}$msgs={msg}$btntype=确定$second=30"));
        }

        private void DataReceive_UnLockEvents(string key, byte result)
        {
            this.checktask(true, () =>
            {
                // A result byte of 1 means unlock success: any open PopupTip is dismissed and a
                // success tip is shown. Any other value only passes a failure text to dia.
                switch (result)
                {
                    case 1:
                        {
                            var t = DialogService.Instanse.Dismiss("PopupTip");
                            DialogService.Instanse.ShowDialog("PopupTip", new PopupTipViewModel().dia($"title={Result.tips}$msgs={Result.success}$second=30"), r =>
                            { });
                        }
                        break;
                    default:
                        {
                            new PopupTipViewModel().dia($"title={Result.tips}$msgs={$"预设点解锁失败"}$second=30");
                        }
                        break;
                }
            });



        }

        #endregion

        #region MyRegion

        /// <summary>
        /// 对话框弹出事件
        /// </summary>
        /// <param name="dp"></param>
        [System.Diagnostics.DebuggerHidden]
        private void ShowCautionInfo(IDialogParameters dp)
        {
            // The dictionary is new, so each ContainsKey check is false and every entry is added.
            // The title is presetPoit, the message comes from "CautionInfo" when present, and the
            // status is warning.
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            if (keyValues.ContainsKey("title"))
            {
                keyValues["title"] = Result.presetPoit;
            }
            else
            {
                keyValues.Add("title", Result.presetPoit);
            }

            if (dp.ContainsKey("CautionInfo"))
            {
                if (keyValues.ContainsKey("msgs"))
                {
                    keyValues["msgs"] = dp.GetValue<string>("CautionInfo");
                }
                else
                {
                    keyValues.Add("msgs", dp.GetValue<string>("CautionInfo"));
                }
            }

            if (keyValues.ContainsKey("status"))
            {
                keyValues["status"] = Result.warning;
            }
            else
            {
                keyValues.Add("status", Result.warning);
            }
            this.CautionInfoViewModel_MessageSendEvent(keyValues);
        }

        #endregion

        #region 预设点锁定/解锁


        /// <summary>
        /// 锁
        /// </summary>
        /// <returns></returns>
        public override async void OKClick(IDialogParameters dp)
        {
            // Checks run in order: empty, length, match with the confirmation, forbidden
            // characters, at least one lock type. The first failure shows a caution and returns
            // with no state changed, so "12345" gets the length message even if the confirmation
            // differs.
            Regex regex = new Regex(RegularHelper.commonWord);

            if (string.IsNullOrEmpty(PassWord))
            {
                ShowCautionInfo(new DialogParameters { { "CautionInfo", "请输入新锁定密码后再进行锁定操作" } });
                return;
            }

            if (PassWord.Length < 6 || PassWord.Length > 12)
            {
                ShowCautionInfo(new DialogParameters { { "CautionInfo", "预设点锁定密码长度在6至12位，请重新输入" } });
                return;
            }

            if (PassWord != ConfirmPassWord)
            {
                ShowCautionInfo(new DialogParameters { { "CautionInfo", "新输入的锁定密码两次不一致，请重新输入" } });
                return;
            }

            if (regex.IsMatch(PassWord))
            {
                ShowCautionInfo(new DialogParameters { { "CautionInfo", "预设点锁定密码不能有非法字符" } });
                return;
            }

            if (!InLock && !OutLock && !RouteLock)
            {
                ShowCautionInfo(new DialogParameters { { "CautionInfo", "请选中设备点锁定类型，然后在进行锁定操作" } });
                return;
            }
            // Set here and again after the keyboard step. Failed replies and a failed request
            // clear it.
            this.Params.is_PresetLock = true;
            // The keyboard dialog runs before the lock is sent and may replace PassWord, so the
            // password validated above is kept and sent.
            string validatedPassWord = PassWord;
            await WebPresetLock();
            PresetLock.Lockmodel = GetLockModel();
            // The current preset count tells ToLock how many presets the request covers.
            PresetLock.Count = (byte)this.Params.GetPreSetCount();
            this.Params.ISSendValue = false;
            PresetLock.Send_waitTime = this.Params.Send_waitTime;
            this.Params.is_PresetLock = true;

            this.checktask(false, () =>
            {
                var dic = new Dictionary<string, object>
                       {
                           {"title", Result.tips },
                           { "msgs", $"{Result.doing}" },
                           { "status", Result.warning },
                           { "second",30 }
                       };
                this.CautionInfoViewModel_MessageSendEvent(dic);
            });


            // Item1 tells whether the exchange succeeded; Item2 holds one reply per preset with
            // result, status and index.
            var rest = await PresetLock.ToLock(validatedPassWord);
            // Stored whether or not the lock succeeds.
            this.Params.lastPresetLoctPassworld = validatedPassWord;

            if (rest.Item1)
            {

                // A non-zero result or status clears the flag, shows a failure tip and stops. A
                // zero status goes on to the next reply until index equals count-1. Example: with
                // 3 presets, indexes 0 and 1 continue and index 2 ends the loop with the flag
                // still set.
                foreach (var item in rest.Item2)
                {
                    if (item.result != 0)
                    {
                        this.Params.is_PresetLock = false;
                        await dialogService.ShowDialogAsync("PopupTip", new DialogParameters($"title={Result.tips}$msgs={$"{Result.failed}"}$status={Result.warning}$second=30"), result => { });
                        break;
                    }
                    else
                    {
                        if (item.status == 0)
                        {
                            if (item.index != this.Params.GetPreSetCount() - 1)
                            {
                                continue;
                            }
                            break;
                        }
                        else
                        {
                            this.Params.is_PresetLock = false;
                            await dialogService.ShowDialogAsync("PopupTip", new DialogParameters($"title={Result.tips}$msgs={Result.failed}$status={Result.warning}$second=30"), result => { });
                            break;
                        }
                    }
                }
            }
            else
            {
                // The exchange itself failed, so no per-preset replies are read.
                this.Params.is_PresetLock = false;
                await dialogService.ShowDialogAsync("PopupTip", new DialogParameters($"title={Result.tips}$msgs={Result.failed}$status={Result.warning}$second=30"), result => { });
            }
            // Reached after every send, whether it succeeded or failed, so each lock needs the
            // password and types entered again.
            PassWord = string.Empty;
            ConfirmPassWord = string.Empty;
            InLock = false;
            OutLock = false;
            RouteLock = false;
        }
        #endregion
    }
}
