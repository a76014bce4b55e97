/*
 * Holds the text for changing an operation-lock password: the old password, the new one and its
 * confirmation, plus TxtRest and a Message. Each property raises PropertyChanged through Prism's
 * SetProperty. Nothing here validates or compares the passwords.
 */
using Prism.Mvvm;

namespace Mconsole.Modules.Models.Win
{
   public class OperateLock : BindableBase
    {
        private string _oldPassWord;

        public string OldPassWord
        {
            get { return _oldPassWord; }
            set { SetProperty(ref _oldPassWord, value); }
        }

        private string _passWord;

        public string PassWord
        {
            get { return _passWord; }
            set { SetProperty(ref _passWord, value); }
        }

        private string _confirmPassWord;

        public string ConfirmPassWord
        {
            get { return _confirmPassWord; }
            set { SetProperty(ref _confirmPassWord, value); }
        }

        /// <summary>
        /// TxtRest and Message are stored exactly as given; their text comes from whatever code
        /// sets them.
        /// </summary>
        private string _TxtRest;
        public string TxtRest
        {
            get => _TxtRest;
            set => SetProperty(ref _TxtRest, value);
        }
        private string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        private void Reset()
        {

        }
    }
}
