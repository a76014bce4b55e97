/*
 * Collects an amplifier's parameter objects into one bindable model. Each property keeps its own
 * field and, through Prism's SetProperty, raises PropertyChanged only when the assigned value
 * differs from the stored one by default equality. Three properties share the AMPProtect type but
 * hold separate fields, so setting one leaves the others untouched. Changing members inside a
 * stored object raises nothing here; only assigning through a property does.
 */
using DevOperate;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.Win
{
    public class APMParamSettingModel : BindableBase
    {
        private AMPProtect _AMPProtectSetting ;
        public AMPProtect AMPProtectSetting
        {
            get { return _AMPProtectSetting; }
            set { SetProperty(ref _AMPProtectSetting, value); }
        }

        private AMPProtect _TemperatureStatus;

        public AMPProtect TemperatureStatus
        {
            get { return _TemperatureStatus; }
            set { SetProperty(ref _TemperatureStatus, value); }
        }

        private AMPTempLimit _dev_Gain;

        public AMPTempLimit Dev_Gain
        {
            get { return _dev_Gain; }
            set { SetProperty(ref _dev_Gain, value); }
        }

        private AMPMatchStatus _AMPMatchSetting;

        public AMPMatchStatus AMPMatchSetting
        {
            get { return _AMPMatchSetting; }
            set { SetProperty(ref _AMPMatchSetting, value); }
        }

        private AMPVirtual_VI _AMPVirtual_VI_Setting;

        public AMPVirtual_VI AMPVirtual_VI_Setting
        {
            get { return _AMPVirtual_VI_Setting; }
            set { SetProperty(ref _AMPVirtual_VI_Setting, value); }
        }

        private AMPProtect _Power_Delay;

        public AMPProtect Power_Delay
        {
            get { return _Power_Delay; }
            set { SetProperty(ref _Power_Delay, value); }
        }

        private AMP_Sensitivity_OnOff _Sensitivity_OnOff;

        public AMP_Sensitivity_OnOff Sensitivity_OnOff
        {
            get { return _Sensitivity_OnOff; }
            set { SetProperty(ref _Sensitivity_OnOff, value); }
        }

        /// <summary>
        /// This backing field is public, so code that writes it directly bypasses SetProperty and
        /// bound views get no PropertyChanged; assign through AMP_V_I_P_UpperModels instead. Item
        /// adds and removes are reported by the collection itself.
        /// </summary>
        public ObservableCollection<AMP_V_I_P_UpperModel> _aMP_V_I_P_UpperModels ;
        public ObservableCollection<AMP_V_I_P_UpperModel> AMP_V_I_P_UpperModels
        {
            get { return _aMP_V_I_P_UpperModels; }
            set { SetProperty(ref _aMP_V_I_P_UpperModels, value); }
        }

    }
}
