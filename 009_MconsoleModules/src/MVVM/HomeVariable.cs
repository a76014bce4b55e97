using Calvonia.Modules.Models;
using Mconsole.Modules.ViewModels;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.Generic;

namespace Mconsole.Modules.MVVM
{
    /// <summary>
    /// Names of the shell's resources.
    /// </summary>
    public static class HomeVariable
    {
        public const string Main = "Main";
    }

    /// <summary>
    /// Switches the device menu's current home page while it works on another page's devices.
    /// </summary>
    public static class HomeVariableExtensions
    {
        public static void SetCurrentHome(Func<DeviceMenuViewModel> menu, bool select, string homePageGuid)
        {
            menu().HomePageGuid = homePageGuid;
        }

        public static void RestoreCurrentHome(Func<DeviceMenuViewModel> menu, DeviceMenuModel source)
        {
            menu().HomePageGuid = source?.HomePageGuid ?? menu().SelectHome?.Guid;
        }
    }

    public static class ContainerRegionExtensions
    {
        extension(IContainerProvider container)
        {
            /// <summary>
            /// The shell's region manager is in the container.
            /// </summary>
            public bool IsRegionManagerRegistered => container is IContainerRegistry registry && registry.IsRegistered<IRegionManager>();
        }
    }

    /// <summary>
    /// The home pages the program shows; the region manager of each.
    /// </summary>
    public class ReflectionViewModel
    {
        public ReflectionModel ReflectionModel { get; } = new ReflectionModel();
    }

    public class ReflectionModel
    {
        public List<ReflectionElement> ElementList { get; } = new List<ReflectionElement>();
    }

    public class ReflectionElement
    {
        public HomePageInfo HomePageInfo { get; set; } = new HomePageInfo();
    }

    public class HomePageInfo
    {
        public IRegionManager RegionManager { get; set; }
    }
}
