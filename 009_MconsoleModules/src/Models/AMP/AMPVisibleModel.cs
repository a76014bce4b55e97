/*
 * Holds eight bindable on/off flags, one for each group of amplifier settings, and all of them
 * start as true. According to the class summary, they mark which groups stay selected during an
 * official library upgrade, so that those values carry over to the new firmware. Each property
 * follows the same pattern: the setter stores the value in its backing field and then calls
 * RaisePropertyChanged, which takes the property name from the caller, so bound views see the
 * change. The setters do not compare the old and new values, so a notification fires on every
 * assignment, even when the value is the same.
 */
namespace Mconsole.Modules.Models.AMP
{
    /// <summary>
    /// 官方库升级用于记录，用于记录某几项在升级中是否是选中的，用于判断是否需要同步到升级以后的固件版本
    /// </summary>
    public class AMPVisibleModel : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// 记录Match
        /// </summary>
        private bool _AMPMatchSetting = true;
        /// <summary>
        /// The backing field defaults to true, so a new instance treats this group as selected
        /// until something sets it to false.
        /// </summary>
        public bool AMPMatchSetting
        {
            get { return _AMPMatchSetting; }
            set
            {
                _AMPMatchSetting = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 记录Protect
        /// </summary>
        private bool _AMPProtectSetting = true;
        public bool AMPProtectSetting
        {
            get { return _AMPProtectSetting; }
            set
            {
                _AMPProtectSetting = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 记录VIMeter
        /// </summary>
        private bool _AMPVirtual_VI_Setting = true;
        public bool AMPVirtual_VI_Setting
        {
            get { return _AMPVirtual_VI_Setting; }
            set
            {
                _AMPVirtual_VI_Setting = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 记录温度
        /// </summary>
        private bool _TemperatureStatus = true;
        public bool TemperatureStatus
        {
            get { return _TemperatureStatus; }
            set
            {
                _TemperatureStatus = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 记录Dev_Gain
        /// </summary>
        private bool _Dev_Gain = true;
        public bool Dev_Gain
        {
            get { return _Dev_Gain; }
            set
            {
                _Dev_Gain = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 记录Power_Delay
        /// </summary>
        private bool _Power_Delay = true;
        public bool Power_Delay
        {
            get { return _Power_Delay; }
            set
            {
                _Power_Delay = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 记录sensitivity
        /// </summary>
        private bool _Sensitivity_OnOff = true;
        public bool Sensitivity_OnOff
        {
            get { return _Sensitivity_OnOff; }
            set
            {
                _Sensitivity_OnOff = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 记录systemConfig
        /// </summary>
        private bool _systemConfig = true;
        /// <summary>
        /// The notification raised here carries the property name SystemConfig, not the lower-case
        /// field name, because RaisePropertyChanged reads the calling member.
        /// </summary>
        public bool SystemConfig
        {
            get { return _systemConfig; }
            set
            {
                _systemConfig = value;
                RaisePropertyChanged();
            }
        }
    }
}
