using Mconsole.Services;
using System;

namespace Mconsole.Modules.ViewModel
{
    public enum UiState
    {
        Locking,
        Unlocking,
        UnLock
    }

    /// <summary>
    /// The device the unlock dialog talks to, and what the dialog shows.
    /// </summary>
    public partial class DeviceLockViewModel
    {
        private DeviceProxy _proxy;

        /// <summary>The device's web API and link; it also holds the device's lock settings.</summary>
        private DeviceProxy _deviceProxy => _proxy ??= new DeviceProxy(_eventAggregator);

        private DeviceProxy _dataProcessor => _deviceProxy;

        private string _tips;
        public string Tips
        {
            get { return _tips; }
            set { SetProperty(ref _tips, value); }
        }

        private UiState _state;
        public UiState State
        {
            get { return _state; }
            set { SetProperty(ref _state, value); }
        }

        /// <summary>Runs once the device has unlocked.</summary>
        public Action ReturnAction { get; set; }

        /// <summary>
        /// Shows the lock state; OK takes input only while the device is locked.
        /// </summary>
        private void RefreshUI(UiState state)
        {
            State = state;
            OKBtnEnable = state == UiState.Locking;
        }
    }
}
