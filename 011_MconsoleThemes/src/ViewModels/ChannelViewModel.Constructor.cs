/*
 * Builds the view model by handing the given region manager to RegionViewModelBase unchanged.
 */
using Mconsole.Commom.MVVM;
using Prism.Regions;

namespace Mconsole.Themes.ViewModels
{
    partial class ChannelViewModel:RegionViewModelBase
    {
        public ChannelViewModel(IRegionManager regionManager):base(regionManager)
        {

        }
    }
}
