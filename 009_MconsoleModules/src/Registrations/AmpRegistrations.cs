/*
 * Registers the amplifier views, dialogs and services with the Prism container.
 */
using Mconsole.Commom.Interface;
using Mconsole.Commom.Services;
using Mconsole.Modules.Views.Wins.AMP;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>Amplifier panels and dialogs and the amplifier backup.</summary>
    internal static class AmpRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<BackupView>("BackupView");
            // One shared AMPOperateService serves every IAMPOperate request, whereas
            // IBackupDeviceParam below gets a new BackupDeviceParam each time.
            containerRegistry.RegisterSingleton<IAMPOperate, AMPOperateService>();
            containerRegistry.RegisterForNavigation<Views.AMPLimitView>("AMPLimitView");
            containerRegistry.RegisterForNavigation<Views.InPutSettingView>("InPutSettingView");
            containerRegistry.RegisterDialog<Views.Wins.Group.BatchBackupView>("BatchBackupView");
            containerRegistry.Register<IBackupDeviceParam, Models.Helper.BackupDeviceParam>();
        }
    }
}
