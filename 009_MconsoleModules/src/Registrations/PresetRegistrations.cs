using Mconsole.Modules.ViewModels.Wins;
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// Presets, files and FIR design: dialogs under the names their callers pass.
    /// </summary>
    internal static class PresetRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<ChannelNameSettingView, ChannelNameSettingViewModel>(nameof(ChannelNameSettingView));
            // The speaker panel's preset dialog; its messages and confirmations in the tips dialog.
            containerRegistry.RegisterDialog<SpeakerPresetView, Mconsole.Modules.ViewModels.SpeakerPresetViewModel>(nameof(SpeakerPresetView));
            containerRegistry.RegisterDialog<ImportSpkPresetView, Mconsole.Modules.ViewModels.ImportSpkPresetViewModel>(nameof(ImportSpkPresetView));
            containerRegistry.RegisterDialog<CreateSpkPresetView, Mconsole.Modules.ViewModels.CreateSpkPresetViewModel>(nameof(CreateSpkPresetView));
            containerRegistry.RegisterDialog<SpeakerPresetPassWordView, Mconsole.Modules.ViewModels.SpeakerPresetPassWordViewModel>(nameof(SpeakerPresetPassWordView));
            // Nothing in this version opens the preset slot picker: under its own name.
            containerRegistry.RegisterDialog<Mconsole.Modules.Views.FunctionModule.FunctionChildModule.SpeakerPreset.PresetSelectView, Mconsole.Modules.ViewModels.FunctionModule.FunctionChildModule.SpeakerPreset.PresetSelectViewModel>("PresetSelectView");
            foreach (string name in new[] { "DialogOnlyConfirmView", "DialogOnlyMessageView", "ValidateCancelView", "DialogConfirmView" })
                containerRegistry.RegisterDialog<TipsView, Mconsole.Modules.ViewModels.TipsViewModel>(name);
        }
    }
}
