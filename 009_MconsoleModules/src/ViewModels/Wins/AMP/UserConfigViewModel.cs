/*
 * Opens a dialog whose only action is to show the view registered as "CustomerVerifyWin" in its
 * own table region. On opening it keeps the "source" parameter and navigates at once; OK does
 * nothing.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Model;
using Mconsole.Modules.Views.Wins.AMP;
using Mconsole.RBAC.Interface;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels.Wins.AMP
{
    public class UserConfigViewModel : WinViewModelBase
    {

        private IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IPermissionService _permissionService;
        public IRegionManager RegionManager
        {
            get { return _regionManager; }
            set { _regionManager = value; }
        }

        private string _source;
        private SubscriptionToken _token;
        public UserConfigViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IPermissionService permissionService )
        {

            // A scoped region manager of its own, as the group's channel dialog has: the dialog's
            // table region is created in it (a dialog's region has no manager above it).
            this.RegionManager = regionManager.CreateRegionManager();
            this._eventAggregator = eventAggregator;
            this._permissionService = permissionService;
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // GetValue yields the type's default, null, when the caller passes no "source" entry.
            this._source = parameters.GetValue<string>("source");
            Load();
        }
        public void Load()
        {
            // The region must already exist in this scoped manager, since the Regions indexer
            // throws for an unknown name. The empty callback ignores the navigation result, so a
            // failed navigation is not reported.
            RegionManager.Regions[RegionNames.UserConfigTableContentRegion].RequestNavigate("CustomerVerifyWin", result => { });
        }
        public void OK(IDialogParameters dialog)
        {
        }
    }
}
