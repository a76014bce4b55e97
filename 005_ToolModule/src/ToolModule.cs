using Prism.Ioc;
using Prism.Modularity;
using ToolModule.ViewModels;
using ToolModule.Views;

namespace ToolModule
{
    public class ToolModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        /// <summary>
        /// Registers the home and connection-setting views under their type names, so
        /// RequestNavigate can resolve them by those strings.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<HomeView, HomeViewModel>();
            containerRegistry.RegisterForNavigation<ConnSettingView, ConnSettingViewModel>();
        }
    }
}
