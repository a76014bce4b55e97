/*
 * Gathers a device's shown identity and network settings into one bindable model: versions and
 * dates, names, IP, mask and gateway as IPModel objects, DHCP, MAC, password fields and a tips
 * string. It also holds an OperateLock and two view models for panel lock and login settings, so
 * one binding source reaches all of them. Every property uses Prism's SetProperty and raises
 * PropertyChanged only when the new value differs.
 */
using Mconsole.Modules.ViewModels.Wins.DeviceInfo;
using Prism.Mvvm;

namespace Mconsole.Modules.Models.Win
{
   public partial class DeviceInfoModel : BindableBase
    {
        private string _softwareDate;

        public string SoftwareDate
        {
            get { return _softwareDate; }
            set { SetProperty(ref _softwareDate, value); }
        }

        private string _softwareVersion;

        public string SoftwareVersion
        {
            get { return _softwareVersion; }
            set { SetProperty(ref _softwareVersion, value); }
        }

        private string _firmwareDate;

        public string FirmwareDate
        {
            get { return _firmwareDate; }
            set { SetProperty(ref _firmwareDate, value); }
        }

        private string _firmwareVersion;

        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { SetProperty(ref _firmwareVersion, value); }
        }

        private string _panelVersion;

        public string PanelVersion
        {
            get { return _panelVersion; }
            set { SetProperty(ref _panelVersion, value); }
        }

        private string hardwareVersion;

        public string HardwareVersion
        {
            get { return hardwareVersion; }
            set { SetProperty(ref hardwareVersion, value); }
        }
        private string _deviceName;

        public string DeviceName
        {
            get { return _deviceName; }
            set { SetProperty(ref _deviceName, value); }
        }

        private string _factoryName;

        public string FactoryName
        {
            get { return _factoryName; }
            set { SetProperty(ref _factoryName, value); }
        }

        /// <summary>
        /// Only assigning a new IPModel raises PropertyChanged on this model; editing fields inside
        /// the existing IPModel does not pass through this setter.
        /// </summary>
        private IPModel _ip;

        public IPModel IP
        {
            get { return _ip; }
            set { SetProperty(ref _ip, value); }
        }
        private IPModel _mask;

        public IPModel Mask
        {
            get { return _mask; }
            set { SetProperty(ref _mask, value); }
        }
        private IPModel _gateway;

        public IPModel Gateway
        {
            get { return _gateway; }
            set { SetProperty(ref _gateway, value); }
        }
        private bool _DHCP;

        public bool DHCP
        {
            get { return _DHCP; }
            set { SetProperty(ref _DHCP, value); }
        }
        private string _mac;

        public string MAC
        {
            get { return _mac; }
            set { SetProperty(ref _mac, value); }
        }

        /// <summary>
        /// PassWord and ConfirmPassWord are stored as plain strings, and nothing here compares them
        /// or checks them against the rule text in Tips.
        /// </summary>
        private string _passWord;

        public string PassWord
        {
            get { return _passWord; }
            set { SetProperty(ref _passWord, value); }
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
            set { SetProperty(ref _confirmPassWord, value); }
        }

        /// <summary>
        /// Sets Tips to the fixed password rule text; the "{0}" format returns that text unchanged.
        /// It is private, so only this class can call it.
        /// </summary>
        private void ResetTips()
        {
            this.Tips = string.Format("{0}", "length 8 - 17 with one uppercase, one lower,one digit and space");
        }

        private string _reset;

        public string Reset
        {
            get { return _reset; }
            set { SetProperty(ref _reset, value); }
        }

        /// <summary>
        /// A separate OperateLock instance with its own old, new and confirm password fields,
        /// distinct from PassWord and ConfirmPassWord on this model.
        /// </summary>
        private OperateLock _OperateLockModel;
        public OperateLock OperateLockModel
        {
            get => _OperateLockModel;
            set => SetProperty(ref _OperateLockModel, value);
        }

        /// <summary>
        /// View models are held directly, so replacing PanelLock or LoginSetting raises
        /// PropertyChanged for the whole nested object.
        /// </summary>
        private PanelLockViewModel _panelLock;

        public PanelLockViewModel PanelLock
        {
            get { return _panelLock; }
            set { SetProperty(ref _panelLock, value); }
        }

        private LoginSettingViewModel _loginSetting;

        public LoginSettingViewModel LoginSetting
        {
            get { return _loginSetting; }
            set { SetProperty(ref _loginSetting, value); }
        }

     }
}
