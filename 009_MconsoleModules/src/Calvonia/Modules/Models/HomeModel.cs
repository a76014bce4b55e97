/*
 * Holds the home screen's device name, identifiers and view reference; only DeviceName raises
 * change notification, while DeviceID, Guid and Views are plain storage.
 */
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Views;

namespace Calvonia.Modules.Models
{
    public partial class HomeModel : ViewModelBase
    {
        private string _deviceName;

        public string DeviceName
        {
            get { return _deviceName; }
            set { SetProperty(ref _deviceName, value); }
        }

        public string DeviceID
        {
            get; set;
        }
        public string Guid
        {
            get; set;
        }
        private HomeView _view;
        public HomeView Views
        {
            get { return _view; }
            set { _view = value; }
        }
    }
}
