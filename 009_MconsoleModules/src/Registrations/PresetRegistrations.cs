using Mconsole.Modules.ViewModels.Wins;
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// Presets, files and FIR design (issue 13): dialogs under the names their callers pass.
    /// </summary>
    internal static class PresetRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<ChannelNameSettingView, ChannelNameSettingViewModel>(nameof(ChannelNameSettingView));
        }
    }
}
