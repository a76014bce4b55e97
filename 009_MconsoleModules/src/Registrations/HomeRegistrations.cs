using DevOperate;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Interface;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views.Wins;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// Device home and the device menu's virtual device dialog, under the names their
    /// callers pass.
    /// </summary>
    internal static class HomeRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IDataExecute<DeviceModel>, DeviceListDAL>();
            containerRegistry.RegisterDialog<VirtualDeviecView, VirtualDeviecViewModel>(nameof(VirtualDeviecView));
        }
    }
}
