/*
 * Drives navigation for the tool's regions. Loading puts ConnSettingView in ContentRegion and
 * DeviceMenuView in MainRegion, and ToolCommand navigates ContentRegion to the view name given as
 * its parameter. AMPVisible is a bindable flag for the view.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;

namespace ToolModule.ViewModels
{
    public class HomeViewModel : BindableBase
    {
        public readonly IRegionManager _regionManager;
        private bool _AMPVisible;

        public HomeViewModel(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public bool AMPVisible
        {
            get { return _AMPVisible; }
            set { SetProperty(ref _AMPVisible, value); }
        }

        private DelegateCommand<string> _toolCommand;
        public DelegateCommand<string> ToolCommand => _toolCommand ?? (_toolCommand = new DelegateCommand<string>(NavigateAction));

        /// <summary>
        /// 工具导航
        /// </summary>
        /// <param name="view"></param>
        public void NavigateAction(string view)
        {
            // The string must be a name registered for navigation, such as the view type names
            // used in the module's registration.
            this._regionManager.RequestNavigate("ContentRegion", view);
        }

        /// <summary>
        /// 加载
        /// </summary>
        public void Loading()
        {
            _regionManager.RequestNavigate("ContentRegion", "ConnSettingView");
            _regionManager.RequestNavigate("MainRegion", "DeviceMenuView");
        }

    }
}
