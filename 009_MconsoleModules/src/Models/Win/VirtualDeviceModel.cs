/*
 * Holds a bindable virtual device entry with an ID, a name, a virtual name and an enabled flag;
 * every assignment to IsEnable raises EnableEvent with the model itself, so one handler can serve
 * many devices.
 */
using Prism.Mvvm;
using System;
#nullable enable
namespace Mconsole.Modules.Models.Win
{
    public class VirtualDeviceModel : BindableBase
    {
        public event Action<VirtualDeviceModel>? EnableEvent;
        uint _id;
        private string _name = string.Empty;

        private string _virtualName = string.Empty;

        bool _isEnable;
        /// <summary>
        /// 唯一ID
        /// </summary>
        public uint DeviceID { get => _id; set => SetProperty(ref _id, value); }
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        public string VirtualName { get => _virtualName; set => SetProperty(ref _virtualName, value); }
        public bool IsEnable
        {
            get => _isEnable;
            set
            {
                SetProperty(ref _isEnable, value);
                // Called even when SetProperty found no change, so reassigning the same value
                // still notifies listeners.
                EnableFunc();
            }
        }
        private void EnableFunc()
        {
            if (EnableEvent is not null)
                EnableEvent(this);
        }
    }
}
