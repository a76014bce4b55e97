/*
 * Sets up the module's part of the application through Prism's two module calls, which Prism makes
 * in order: RegisterTypes runs first, then OnInitialized runs once the container is built.
 * RegisterTypes maps the module's panels to navigation names so regions can create them by name.
 * It binds the device interfaces to one shared instance each and hands the remaining registrations
 * to the static Register helpers, one area per helper. OnInitialized then fills the two startup
 * regions.
 */
using Interfaces.DeviceRelated;
using Mconsole.Modules.Views;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;

namespace Mconsole.Modules
{
    public class MainModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // DeviceMenuView is placed in its region by type (OnInitialized); the name
            // "DeviceMenuView" stays the tool module's, which its tool window navigates to.
            containerRegistry.RegisterForNavigation<HomeView>("HomeView");
            // Each name passed here is the key a RequestNavigate call must use to get this view;
            // OnInitialized relies on "MenuView".
            containerRegistry.RegisterForNavigation<MenuView>("MenuView");
            // The remaining panels take their names from ViewKeyMannager constants, so callers
            // navigating to them should use the same constants.
            containerRegistry.RegisterForNavigation<ALSpeakerView>(ViewKeyMannager.Key_ALSpeakerView);
            containerRegistry.RegisterForNavigation<ALCompressorView>(ViewKeyMannager.Key_ALCompressorView);
            containerRegistry.RegisterForNavigation<ALOutPutView>(ViewKeyMannager.Key_ALOutPutView);
            containerRegistry.RegisterForNavigation<AFCView>(ViewKeyMannager.Key_AFCView);
            containerRegistry.RegisterForNavigation<ALInPutView>(ViewKeyMannager.Key_ALInPutView);
            containerRegistry.RegisterForNavigation<AMPInfoView>(ViewKeyMannager.Key_AMPInfoView);
            containerRegistry.RegisterForNavigation<ALLimiterView>(ViewKeyMannager.Key_ALLimiterView);

            containerRegistry.RegisterForNavigation<AECView>(ViewKeyMannager.Key_AECView);
            containerRegistry.RegisterForNavigation<ALNoiseGateView>(ViewKeyMannager.Key_ALNoiseGateView);
            // This view is referred to through the Views.AL sub-namespace.
            containerRegistry.RegisterForNavigation<Views.AL.ALMainGainView>(ViewKeyMannager.Key_ALMainGainView);
            containerRegistry.RegisterForNavigation<AGCView>(ViewKeyMannager.Key_AGCView);


            // Registered as a singleton, so every resolve of IUnit in this container returns the
            // same Mx_43B_Model object and they share its state.
            containerRegistry.RegisterSingleton<IUnit, DevOperate.Mx_43B_Model>();
            containerRegistry.RegisterSingleton<IDeviceQuery, DevOperate.DeviceQuery>();
            // Registered as a concrete type with no interface, so it is resolved as StyleManger
            // itself, again one instance per container.
            containerRegistry.RegisterSingleton<StyleManger>();
            // Each helper takes the same registry and adds the types for one area.
            AdminRegistrations.Register(containerRegistry);
            MenuRegistrations.Register(containerRegistry);
            PresetRegistrations.Register(containerRegistry);
            DynamicsRegistrations.Register(containerRegistry);
            ChannelIoRegistrations.Register(containerRegistry);
            HomeRegistrations.Register(containerRegistry);
            MixRegistrations.Register(containerRegistry);
            AmpRegistrations.Register(containerRegistry);
            GroupRegistrations.Register(containerRegistry);
            MeetingRegistrations.Register(containerRegistry);
            PeqRegistrations.Register(containerRegistry);
            FirmwareRegistrations.Register(containerRegistry);
            SecurityRegistrations.Register(containerRegistry);
            ViewRegistrations.Register(containerRegistry);
            GpioRegistrations.Register(containerRegistry);
            DevPresetRegistrations.Register(containerRegistry);
            MatrixGainRegistrations.Register(containerRegistry);
            EqPresetRegistrations.Register(containerRegistry);
            ChannelAmpRegistrations.Register(containerRegistry);

        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
            // The region manager is resolved from the container here, which is only possible after
            // RegisterTypes has run.
            containerProvider.Resolve<IRegionManager>().RegisterViewWithRegion("DeviceMenuRegion", typeof(DeviceMenuView));
            // The menu is navigated to (not just placed) so it fills its list from the start's menu.
            containerProvider.Resolve<IRegionManager>().RequestNavigate("MenuRegion", "MenuView", result => { });
        }
    }
}
