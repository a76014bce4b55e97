using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>
    /// GPIO and device info settings: nothing opens these dialogs by another name, so
    /// each is registered under its view's name.
    /// </summary>
    internal static class GpioRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IDataAccess<GPIOParamModel>, GPIOParamDAL>();
            containerRegistry.RegisterDialog<GPIOView, GPIOViewModel>(nameof(GPIOView));
            containerRegistry.RegisterDialog<DeviceInfoSettingView, DeviceInfoSettingViewModel>(nameof(DeviceInfoSettingView));
            containerRegistry.RegisterSingleton<Framework.DataStore>();
            containerRegistry.Register<Framework.DevReferEntity, Framework.DevReferEntity>("DevReferEntity");
        }
    }
}
