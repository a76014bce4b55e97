/*
 * Constructs the view model by passing its Prism region manager straight to RegionViewModelBase.
 */
using Mconsole.Commom.MVVM;
using Prism.Regions;

namespace Mconsole.Themes.ViewModel
{
    public partial class SignalViewModel:RegionViewModelBase
    {
        public SignalViewModel(IRegionManager regionManager):base(regionManager)
        {
            
        }
    }
}
