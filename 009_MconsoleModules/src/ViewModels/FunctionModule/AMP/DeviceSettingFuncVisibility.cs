/*
 * Seven boolean flags that views bind to. Each setter uses SetProperty, which raises
 * PropertyChanged only when the new value differs from the stored one.
 */
using Prism.Mvvm;

namespace Mconsole.Modules.ViewModels.FunctionModule.AMP
{
    public class DeviceSettingFuncVisibility : BindableBase
    {

        /// <summary>
        /// Every flag starts false until set, so all bound features begin hidden or off.
        /// </summary>
        private bool _AMPWorkStatus;

        public bool AMPWorkStatus
        {
            get { return _AMPWorkStatus; }
            set { this.SetProperty(ref _AMPWorkStatus, value); }
        }
        private bool _AMPInitStatus;

        public bool AMPInitStatus
        {
            get { return _AMPInitStatus; }
            set { this.SetProperty(ref _AMPInitStatus, value); }
        }
        private bool _AMPDeviceMark;

        public bool AMPDeviceMark
        {
            get { return _AMPDeviceMark; }
            set { this.SetProperty(ref _AMPDeviceMark, value); }
        }

        private bool _Reset;

        public bool Reset
        {
            get { return _Reset; }
            set { this.SetProperty(ref _Reset, value); }
        }

        private bool _Marxi;

        public bool Marxi
        {
            get { return _Marxi; }
            set { this.SetProperty(ref _Marxi, value); }
        }
        private bool _Page;

        public bool Page
        {
            get { return _Page; }
            set { this.SetProperty(ref _Page, value); }
        }
        private bool _led;

        public bool LED
        {
            get { return _led; }
            set { this.SetProperty(ref _led, value); }
        }
    }
}
