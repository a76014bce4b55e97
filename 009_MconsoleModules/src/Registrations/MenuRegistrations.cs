using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// The device menu's dialogs, under the names the menu passes.
    /// </summary>
    internal static class MenuRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<AddNetDeviceView, AddNetDeviceViewModel>("AddNetDevice");
        }
    }
}
