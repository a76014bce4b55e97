/*
 * Forwards its Prism region manager to RegionViewModelBase during construction and does nothing
 * else.
 */
using Mconsole.Commom.MVVM;
using Prism.Regions;

namespace Mconsole.Themes.ViewModels
{
    public partial class NavigationViewModel:RegionViewModelBase
    {
        public NavigationViewModel(IRegionManager regionManager):base(regionManager)
        {

        }
    }
}
