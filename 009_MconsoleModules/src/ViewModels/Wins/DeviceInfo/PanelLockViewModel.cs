/*
 * Holds a password, its confirmation, a tips message and a lock flag for a panel lock view.
 * Editing either password field clears Tips, so a message about earlier input disappears as soon
 * as the user types again.
 */
using Mconsole.Commom;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels.Wins.DeviceInfo
{
    public class PanelLockViewModel : BindableBase
    {
        private string _passWord;
        public string PassWord
        {
            get { return _passWord; }
            // ResetTips runs after SetProperty whatever it returns, so Tips is cleared on every
            // set, even when the value is unchanged.
            set { SetProperty(ref _passWord, value); ResetTips(); }
        }

        private string _tips;
        public string Tips
        {
            get { return _tips; }
            set { SetProperty(ref _tips, value); }
        }

        private string _confirmPassWord;
        public string ConfirmPassWord
        {
            get { return _confirmPassWord; }
            set { SetProperty(ref _confirmPassWord, value); ResetTips(); }
        }

        private void ResetTips()
        {
            Tips = "";
        }

        private bool _isLock;

        public bool IsLock
        {
            get { return _isLock; }
            set { SetProperty(ref _isLock, value); }
        }
    }
}
