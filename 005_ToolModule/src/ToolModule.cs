using Mconsole.Commom;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Services.Dialogs;
using ToolModule.ViewModels;
using ToolModule.ViewModels.Home;
using ToolModule.ViewModels.Win;
using ToolModule.Views;
using ToolModule.Views.Home;
using ToolModule.Views.Win;

namespace ToolModule
{
    public class ToolModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
            // A console screen hands over the devices to update; the tool window opens with them.
            GlobalEvents.MultiDeviceUpgradeEvent += devices =>
                containerProvider.Resolve<IDialogService>().ShowDialog(nameof(ToolWinView),
                    new DialogParameters { { "DeviceList", devices } }, null, nameof(ToolDialogWindow));
        }

        /// <summary>
        /// Registers the views navigated to and the dialogs under their type names, so
        /// RequestNavigate and ShowDialog can resolve them by those strings ("HomeView" is the
        /// console's; the tool's home view is part of its main view). The device tree, the home view
        /// model and the upgrade tool (which listens to the link's send results) are single
        /// instances: the tool window changes the ones the views show.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<ConnSettingView, ConnSettingViewModel>();
            containerRegistry.RegisterForNavigation<FirmwareUpgradeToolView, FirmwareUpgradeToolViewModel>();
            containerRegistry.RegisterForNavigation<AMPConfigView, AMPConfigViewModel>();
            containerRegistry.RegisterSingleton<DeviceMenuViewModel>();
            containerRegistry.RegisterSingleton<HomeViewModel>();
            containerRegistry.RegisterSingleton<FirmwareUpgradeToolViewModel>();
            containerRegistry.RegisterDialog<ToolWinView, ToolWinViewModel>();
            containerRegistry.RegisterDialog<SelectUpdateDeviceView, SelectUpdateDeviceViewModel>();
            containerRegistry.RegisterDialogWindow<ToolDialogWindow>(nameof(ToolDialogWindow));
        }
    }
}
