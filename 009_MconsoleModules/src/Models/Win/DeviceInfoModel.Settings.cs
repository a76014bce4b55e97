namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// What the device settings dialog edits besides the addresses: the account and its password
    /// change, whether the device asks for a login, and its auto-standby; the mask and gateway
    /// under the names it uses.
    /// </summary>
    public partial class DeviceInfoModel
    {
        private bool _isLongin;
        public bool IsLongin { get { return _isLongin; } set { SetProperty(ref _isLongin, value); } }

        private string _userName;
        public string UserName { get { return _userName; } set { SetProperty(ref _userName, value); } }

        private string _oldPassword;
        public string OldPassword { get { return _oldPassword; } set { SetProperty(ref _oldPassword, value); } }

        private string _newPassword;
        public string NewPassword { get { return _newPassword; } set { SetProperty(ref _newPassword, value); } }

        public string ConfirmPassword { get { return ConfirmPassWord; } set { ConfirmPassWord = value; } }

        public IPModel NetMask { get { return Mask; } set { Mask = value; } }

        public IPModel GateWay { get { return Gateway; } set { Gateway = value; } }

        private byte _autoStandby;
        public byte AutoStandby { get { return _autoStandby; } set { SetProperty(ref _autoStandby, value); } }
    }
}
