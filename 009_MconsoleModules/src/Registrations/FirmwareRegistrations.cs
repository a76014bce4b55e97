using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// Firmware upgrade: the device menu's Upgrade opens this dialog.
    /// </summary>
    internal static class FirmwareRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<FirmwareUpgradeView, Calvonia.Modules.ViewModels.FirmwareUpgradeViewModel>(nameof(FirmwareUpgradeView));
        }
    }
}
