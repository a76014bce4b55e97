/*
 * Holds two bindable values for a login view: whether a user is logged in, which starts false, and
 * the current user's name. Both raise change notification through the inherited SetProperty.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models.Win;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels.Wins.DeviceInfo
{
    public class LoginSettingViewModel : OperateLock
    {
        /// <summary>
        /// 是否登录
        /// </summary>
        private bool _IsLogin = false;
        public bool IsLogin
        {
            get { return _IsLogin; }
            set { SetProperty(ref _IsLogin, value); }
        }

        /// <summary>
        /// 当前用户
        /// </summary>
        private string _user;
        public string User
        {
            get { return _user; }
            set { SetProperty(ref _user, value); }
        }
    }
}
