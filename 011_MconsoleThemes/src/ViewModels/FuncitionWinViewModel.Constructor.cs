/*
 * Creates the view model, giving RegionViewModelBase the Prism region manager and adding no
 * further setup.
 */
using Mconsole.Commom.MVVM;
using Prism.Regions;

namespace Mconsole.Themes.ViewModels
{
    public partial class FuncitionWinViewModel:RegionViewModelBase
    {
        public FuncitionWinViewModel(IRegionManager regionManager):base(regionManager)
        {
      
        }
    }
}
