/*
 * Backs the about dialog: each time the dialog opens, it builds one DeviceInfoModel from the
 * current device's name and firmware revision and this program's version.
 */
using DevOperate;
using Prism.Regions;
using Mconsole.Modules.Models.Win;
using Prism.Services.Dialogs;
using Mconsole.Commom.Events;
using AppHelper;
using System.Reflection;
using System.Windows.Interop;

namespace Mconsole.Modules.ViewModels
{
    public class AboutViewModel : WinViewModelBase
    {
        private DeviceInfoModel _deviceInfo;
        public DeviceInfoModel DeviceInfo
        {
            get {return _deviceInfo; }
            // SetProperty lets bindings see the new model that OnDialogOpened assigns.
            set { SetProperty(ref _deviceInfo, value); }
        }
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // Made on every open from the current device as it reported itself, and this program's version.
            DevMess mess = CSysMess.CurMess;
            // Stays null without a device or its info, so FirmwareVersion is left null.
            DevVer ver = mess?.DevInf?.DevVer;
            // Revisions 2, 0, 5 give "2.0.5"; an unnamed device falls back to the device
            // relation's devname.
            DeviceInfo = new DeviceInfoModel
            {
                DeviceName = mess?.DevName?.NameText ?? CSysMess.CurDevRel?.devname,
                FirmwareVersion = ver == null ? null : $"{ver.Rev1}.{ver.Rev2}.{ver.Rev3}",
                SoftwareVersion = Assembly.GetEntryAssembly()?.GetName().Version?.ToString(),
            };
        }
    }
}
