/*
 * Registers the channel input, output and power views for navigation, and the test-signal dialog,
 * each under its class name as the string callers pass.
 */
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>Channel panels (input, output and gain).</summary>
    internal static class ChannelIoRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<InputSourceView>("InputSourceView");
            containerRegistry.RegisterForNavigation<OutPutView>("OutPutView");
            containerRegistry.RegisterForNavigation<InputPowerView>("InputPowerView");
            containerRegistry.RegisterDialog<TestSignalSettingsView, Mconsole.Modules.ViewModels.TestSignalSettingsViewModel>(nameof(TestSignalSettingsView));
        }
    }
}
