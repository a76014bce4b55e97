/*
 * The constructor only forwards the Prism region manager to RegionViewModelBase and does no other
 * setup.
 */
using Mconsole.Commom.MVVM;
using Prism.Regions;

namespace Mconsole.Themes.ViewModels
{
    public partial class DeviceItemViewModel:RegionViewModelBase
    {
        public DeviceItemViewModel(IRegionManager regionManager):base(regionManager)
        {
            
        }
    }
}
