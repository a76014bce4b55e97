/*
 * Passes the region manager to RegionViewModelBase, and construction adds no state of its own.
 */
using Mconsole.Commom.MVVM;
using Prism.Regions;

namespace Mconsole.Themes.ViewModels
{
    public partial class MainViewModel:RegionViewModelBase
    {
        
        public MainViewModel(IRegionManager regionManager):base(regionManager)
        {

        }
    }
}
