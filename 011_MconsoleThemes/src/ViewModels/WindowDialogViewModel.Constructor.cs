/*
 * The constructor hands the given Prism region manager to RegionViewModelBase and performs no
 * other initialization.
 */
using Mconsole.Commom.MVVM;
using Prism.Regions;
using System.Windows;

namespace Mconsole.Themes.ViewModels
{
    public partial class WindowDialogViewModel:RegionViewModelBase
    {
        public WindowDialogViewModel(IRegionManager regionManager):base(regionManager)
        {
        }
    }
}
