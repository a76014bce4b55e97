/*
 * Asks for a password before a protected preset operation. OKClick checks it with
 * User.Register.ValidatePassWord and stores the outcome in application.ValidateOK. On success it
 * closes with OK and a success message; on failure it stays open and shows the returned message.
 * Opening clears the message, and closing also clears the password, so nothing carries over to the
 * next use.
 */
using Mconsole.Commom;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels.Wins.Presets
{
    public partial class OperateValidateViewModel : WinViewModelBase
    {
        #region 属性

        private string _passWord;

        public string PassWord
        {
            get { return _passWord; }
            set { SetProperty(ref _passWord, value); }
        }

        private string _text;

        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }

        }

        private bool _VerifyVisible = false;

        public bool VerifyVisible
        {
            get { return _VerifyVisible; }
            set { SetProperty(ref _VerifyVisible, value); }
        }

        #endregion

        /// <summary>
        /// 验证权限
        /// </summary>

        public override void OKClick(IDialogParameters dp)
        {
            DialogResult dr = new DialogResult(ButtonResult.OK);
            ValidateResult vr = User.Register.ValidatePassWord(PassWord);
            // ValidateOK is written on failure too, so a failed attempt overrides an earlier
            // success.
            application.ValidateOK = vr.IsSuccess;
            if (vr.IsSuccess)
            {
                dr.Parameters.Add("MsgStr", MessageCommonClass.getInstance().GetMessage(DevMsg.Success));
                RaiseRequestClose(dr);
            }
            else
            {
                VerifyVisible = true;
                Text = vr.Message;
            }
        }

        private void ResetMessageAciton()
        {
            VerifyVisible = false;
            Text = "";
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            ResetMessageAciton();
        }

        public override void OnDialogClosed()
        {
            PassWord = "";
            ResetMessageAciton();
        }
    }
}
