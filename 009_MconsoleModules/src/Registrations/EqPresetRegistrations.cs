using Calvonia.Modules.ViewModels;
using Calvonia.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// EQ preset files and channel copy: dialogs under the names their callers pass,
    /// or their own view names where nothing opens them.
    /// </summary>
    internal static class EqPresetRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<Mconsole.Commom.Interface.IEQPreset, Mconsole.Commom.Services.EQPresetSevice>();
            containerRegistry.RegisterDialog<EQPresetsView, EQPresetsViewModel>(nameof(EQPresetsView));
            containerRegistry.Register<Mconsole.Commom.Interface.IFIROperated, Mconsole.Commom.Services.FIROperateService>();
            containerRegistry.RegisterDialog<Mconsole.Modules.Views.ChannelCopyView, Mconsole.Modules.ViewModels.ChannelCopyViewModel>(nameof(Mconsole.Modules.Views.ChannelCopyView));
            containerRegistry.RegisterDialog<EQPresetsRenameWindow, EQPresetsRenameWindowViewModel>(nameof(EQPresetsRenameWindow));
        }
    }
}
