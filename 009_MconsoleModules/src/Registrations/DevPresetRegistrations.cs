using Calvonia.Modules;
using Calvonia.Modules.ViewModels;
using DevOperate;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Interface;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// Device presets: the device preset window under its view name (nothing opens
    /// it by another), its message dialogs under the names it passes, and what it is handed.
    /// </summary>
    internal static class DevPresetRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<DevPresetsView, DevPresetsViewModel>(nameof(DevPresetsView));
            containerRegistry.RegisterDialog<SetPresetsDialogView, PresetButtonDialogViewModel>("SetPresetsDialog");
            foreach (string name in new[] { "TwoButtonDialog", "ThreeButtonDialog", "AcceptCancelDialog", "TwoButtonDialog30WithoutLogo" })
                containerRegistry.RegisterDialog<PresetButtonDialogView, PresetButtonDialogViewModel>(name);
            containerRegistry.RegisterSingleton<IDevPresetOperated, DevPresetOperated>();
            // The preset lock dialog (nothing opens it by another name), its tips and its password entry.
            containerRegistry.RegisterDialog<PresetLockView, PresetLockViewModel>(nameof(PresetLockView));
            containerRegistry.RegisterDialog<PresetButtonDialogView, PopupTipViewModel>("PopupTip");
            containerRegistry.RegisterDialog<NumKeyboardView, NumKeyboardViewModel>("NumKeyboard");
            // The operate check (the signed-in user's password; nothing opens it by another name).
            containerRegistry.RegisterDialog<Mconsole.Modules.Views.Wins.Presets.OperateValidateView, Mconsole.Modules.ViewModels.Wins.Presets.OperateValidateViewModel>("OperateValidateView");
            containerRegistry.Register<IDataAccess<PresentImportDev_DB>, PresentImportDevDAL>();
        }
    }
}
