using DevOperate;
using Mconsole.Modules.Models.EQ;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.ViewModels.Wins.Group
{
    /// <summary>
    /// 通道配置
    /// </summary>
    public class ChannelOperaViewModel : WinViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        private IRegionManager _localRegionManager;
        private readonly IDialogService _dialogService;
        public IRegionManager LocalRegionManager
        {
            get { return _localRegionManager; }
        }

        private string _guid;
        private GroupChannel _groupChannel;
        public ChannelOperaViewModel(IEventAggregator eventAggregator, IDialogService dialogService, IRegionManager regionManager)
        {
            _dialogService = dialogService;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            // Each dialog instance gets its own scoped region manager, so the "ContentRegion"
            // inside this dialog does not collide with regions of the same name in the shell or in
            // other open dialogs.
            _localRegionManager = _regionManager.CreateRegionManager();
        }
        private DevOperate.Enum_Channel_Type _channelType;
        public DevOperate.Enum_Channel_Type ChannelType
        {
            get { return _channelType; }
            set { SetProperty(ref _channelType, value); }
        }
        private ObservableCollection<GroupChannel> _inList;
        /// <summary>The input channels of the device the dialog is opened for, which its page shows.</summary>
        public ObservableCollection<GroupChannel> Inlist
        {
            get { return _inList; }
            set { SetProperty(ref _inList, value); }
        }
        /// <summary>
        /// Opened for a device row by its "guid" (the device menu row's, as the group screen keys its
        /// rows): the page, which takes the dialog's data, shows that device's input channels.
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // Navigation happens only when a "guid" is passed; without it the content region stays
            // empty.
            if (parameters.ContainsKey("guid"))
            {
                _guid = parameters.GetValue<string>("guid");
                Inlist = GroupPinViewModel.GetChannelData(CSysMess.GetDevRelatedInfoForGUID(_guid), CSysMess.GetMessForGUID(_guid), DevOperate.Enum_Channel_Type.In);
                this.RequestNavigate();
            }
        }
        

        public void RequestNavigate()
        {
            var p = new NavigationParameters();
            p.Add("pageChildKey", _guid);
            // The guid travels as "pageChildKey"; the page shows the dialog's device (Inlist). The
            // empty callback means a failed navigation is ignored.
            _localRegionManager.Regions["ContentRegion"].RequestNavigate("CommonView", result => { }, p);
        }
    }
}
