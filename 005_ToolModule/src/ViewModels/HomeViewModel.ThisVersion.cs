/*
 * Navigates the "ToolRegion" region by view name. ToolCommand passes its parameter through, while
 * Loading always requests FirmwareUpgradeToolView. AMPVisible is a bindable flag that starts true.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;

namespace ToolModule.ViewModels
{
    public class HomeViewModel : BindableBase
    {
        public readonly IRegionManager _regionManager;
        private DelegateCommand<string> _toolCommand;

        public HomeViewModel(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }
        private bool _AMPVisible=true;

        public bool AMPVisible
        {
            get { return _AMPVisible; }
            set { SetProperty(ref _AMPVisible , value); }
        }

        public DelegateCommand<string> ToolCommand =>
            _toolCommand ?? new DelegateCommand<string>(NavigateAction);

        public void NavigateAction(string view)
        {
            // The parameter is used as the view name unchanged, so "X" requests the view
            // registered as X.
            _regionManager.RequestNavigate("ToolRegion", view);
        }
        public void Loading()
        {
            _regionManager.RequestNavigate("ToolRegion", "FirmwareUpgradeToolView");
        }
    }
}
