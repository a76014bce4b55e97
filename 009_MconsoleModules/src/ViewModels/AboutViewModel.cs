using DevOperate;
using Prism.Regions;
using Mconsole.Modules.Models.Win;
using Prism.Services.Dialogs;
using Mconsole.Commom.Events;
using AppHelper;
using System.Windows.Interop;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the about dialog that shows device details.
    /// </summary>
    public class AboutViewModel : WinViewModelBase
    {
        private DeviceInfoModel _deviceInfo;
        public DeviceInfoModel DeviceInfo
        {
            get {return _deviceInfo; }
            set { _deviceInfo = value; }
        }
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // A fresh DeviceInfoModel is made on every open, so values from an earlier open are
            // not kept.
            DeviceInfo = new DeviceInfoModel();
        }
    }
}
