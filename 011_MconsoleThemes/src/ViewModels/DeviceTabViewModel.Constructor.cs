/*
 * Forwards the supplied region manager to RegionViewModelBase, and the constructor body stays
 * empty.
 */
using Mconsole.Commom.MVVM;
using Prism.Regions;

namespace Mconsole.Themes.ViewModels
{
    partial class DeviceTabViewModel:RegionViewModelBase
    {
        public DeviceTabViewModel(IRegionManager regionManager):base(regionManager)
        {

        }
    }
}
