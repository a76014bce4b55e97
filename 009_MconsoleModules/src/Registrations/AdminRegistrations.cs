/*
 * Registers the administration screens with the Prism container: dialog windows, dialogs and
 * navigation views under string names, and data-access classes for their interfaces. Callers find
 * dialogs and views only by these names, so a rename here must match every caller.
 */
using Mconsole.Commom.DAL;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Resource.Lang;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.ViewModels.Wins;
using Mconsole.Modules.Views;
using Mconsole.Modules.Views.Wins;
using Mconsole.Modules.Views.Wins.AMP;
using Mconsole.Modules.Views.Wins.DeviceInfo;
using Mconsole.Modules.ViewModels.Wins.DeviceInfo;
using Mconsole.Modules.ViewModels.Wins.AMP;
using Mconsole.Modules.Views.Wins.Tempale;
using Mconsole.Services;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// Device administration, meeting devices and group control: dialogs
    /// under the names their callers pass, dialog windows, navigation views.
    /// </summary>
    internal static class AdminRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            // Text lookups pass only the key to LanguageResources.Lookup. The language and
            // resourceName are ignored, and a null lookup yields null.
            ResourceManager.Lookup = (key, language, resourceName) => LanguageResources.Lookup?.Invoke(key);

            // The unnamed registration is the default dialog window; a named one is chosen when a
            // dialog is shown with that window name.
            containerRegistry.RegisterDialogWindow<DialogWindow>();
            containerRegistry.RegisterDialogWindow<DialogWindow>(nameof(DialogWindow));
            containerRegistry.RegisterDialogWindow<LoadingCircleWindow>(nameof(LoadingCircleWindow));
            containerRegistry.RegisterDialogWindow<SizeDialogWindow>(nameof(SizeDialogWindow));

            containerRegistry.RegisterDialog<TipsView, TipsViewModel>(nameof(TipsView));
            containerRegistry.RegisterDialog<AboutView, AboutViewModel>(nameof(AboutView));
            containerRegistry.RegisterDialog<ToolView, ToolViewModel>(nameof(ToolView));
            containerRegistry.RegisterDialog<VolumeActionLogView, VolumeActionLogViewModel>(nameof(VolumeActionLogView));
            containerRegistry.RegisterDialog<ProgressBarView, Calvonia.Modules.ViewModels.ProgressBarViewModel>(nameof(ProgressBarView));
            containerRegistry.RegisterDialog<PortSettingView, PortSettingViewModel>(nameof(PortSettingView));

            containerRegistry.RegisterDialog<UserConfigView, UserConfigViewModel>(nameof(UserConfigView));
            // Registered under CustomerVerifyWin rather than its class name, so navigation must
            // use that string.
            containerRegistry.RegisterForNavigation<CustomerVerifyView, CustomerVerifyViewModel>("CustomerVerifyWin");
            // Register without Singleton gives a new instance on each resolve.
            containerRegistry.Register<IDataExecute<DevOperate.SystemConfig_DB>, SystemConfigDAL>();
            containerRegistry.RegisterForNavigation<AutoStandbyView, AutoStandbyViewModel>(nameof(AutoStandbyView));
            containerRegistry.RegisterDialog<ValdaniaView, Calvonia.Modules.ViewModels.ValdaniaViewModel>(nameof(ValdaniaView));
            containerRegistry.Register<IDataAccess<Mconsole.Commom.Models.Database.ValdaniaDataModel>, ValdaniaDataDAL>();
            containerRegistry.Register<IDataAccess<DevOperate.TypeModel>, TypeListDAL>();
        }
    }
}
