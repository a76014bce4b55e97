/*
 * A password gate dialog. On open it reads the expected speaker password from "password", then
 * re-checks the typed text on each change, setting Tips and IsOKEnabled. OK goes through to the
 * base handler only on an exact, case-sensitive match; otherwise it posts an info message.
 */
using Mconsole.Commom.Messager;
using Mconsole.Modules.Models;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels
{
    public class SpeakerPresetPassWordViewModel : WinViewModelBase
    {
        private string _password;

        public string PassWord
        {
            get
            {
                return this._password;
            }
            set
            {
                // SetProperty returns true only when the value actually changes. The null check
                // skips the comparison while typing happens before OnDialogOpened has stored the
                // expected password.
                if (SetProperty(ref _password, value) && _spkPassword != null)
                {
                    PasswordChange();
                }
            }
        }

        private string _tips;
        public string Tips
        {
            get
            {
                return this._tips;
            }
            set
            {
                SetProperty(ref _tips, value);
            }
        }

        private bool _isOKEnabled;
        public bool IsOKEnabled
        {
            get { return _isOKEnabled; }
            set { SetProperty(ref _isOKEnabled, value); }
        }

        /// <summary>
        /// OK is enabled only while the typed password matches.
        /// </summary>
        private void SetButtonDisplayNameAndIsEnabled(bool isEnabled)
        {
            IsOKEnabled = isEnabled;
        }

        private string _spkPassword;
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            _spkPassword = parameters.GetValue<string>("password");
            // Checked once on open. With nothing typed, PassWord is null, the match fails and the
            // empty branch applies, so OK starts disabled with no tip.
            PasswordChange();
        }

        private void PasswordChange()
        {
            // Order matters here. With "1234" expected, typing "1234" enables OK, an empty box
            // clears the tip but keeps OK disabled, and "12" shows the error tip.
            if (_spkPassword.Equals(PassWord))
            {
                Tips = "";
                SetButtonDisplayNameAndIsEnabled(true);

            }
            else if (string.IsNullOrEmpty(PassWord))
            {
                Tips = "";
                SetButtonDisplayNameAndIsEnabled(false);

            }
            else
            {
                Tips = "Password error, please input again";
                SetButtonDisplayNameAndIsEnabled(false);
            }
        }

        public override void OKClick(IDialogParameters dp)
        {
            // The match is re-checked at click time rather than trusting IsOKEnabled.
            if (_spkPassword.Equals(PassWord))
            {
                base.OKClick(dp);
            }
            else
            {
                // The message's source label combines the view model's full type name with a fixed
                // method signature.
                MessageOperat.AddMessageOperate("Password error ,please input again",
                enumMsgLevel.Info, (this.GetType().FullName + ":" + "btSave_Click(object sender, RoutedEventArgs e)"), true);
            }
        }
    }
}
