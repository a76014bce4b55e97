using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// Views that no screen of this version opens, reachable under their own names.
    /// </summary>
    internal static class ViewRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<ChannelLinkView>(nameof(ChannelLinkView));
            containerRegistry.RegisterForNavigation<CommunicationView>(nameof(CommunicationView));
            containerRegistry.RegisterForNavigation<CameraSettingView>(nameof(CameraSettingView));
            containerRegistry.RegisterForNavigation<LanguageSettingsView, ViewModels.LanguageSettingsViewModel>(nameof(LanguageSettingsView));
        }
    }
}
