using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// Device settings, security and GPIO: nothing opens these dialogs by another
    /// name, so each is registered under its view's name.
    /// </summary>
    internal static class SecurityRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<IPSettingView, IPSettingViewModel>(nameof(IPSettingView));
            containerRegistry.RegisterDialog<DeviceLockView, ViewModel.DeviceLockViewModel>(nameof(DeviceLockView));
        }
    }
}
