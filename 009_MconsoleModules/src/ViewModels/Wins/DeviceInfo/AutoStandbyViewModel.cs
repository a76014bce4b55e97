using DevOperate;
using Mconsole.Commom.MVVM;
using Mconsole.Services;
using Prism.Commands;
using Prism.Regions;

namespace Mconsole.Modules.ViewModels.Wins.DeviceInfo
{
    /// <summary>
    /// Sets how long the current device waits before going into auto standby.
    /// </summary>
    public class AutoStandbyViewModel : RegionViewModelBase
    {
        #region  参数
        /// <summary>
        /// Both properties query CSysMess on every read, so they always reflect whichever device
        /// is current.
        /// </summary>
        public DevMess CurMess { get => CSysMess.CurMess; }
        public DevRelatedInfo CurDevRel { get => CSysMess.CurDevRel; }
        #endregion

        #region  属性
        private ProAutoStandby autoStandby;

        public ProAutoStandby AutoStandby
        {
            get { return autoStandby; }
            set { SetProperty(ref autoStandby, value); }
        }
        #endregion

        #region 命令
        public DelegateCommand<ProAutoStandby> UpdateCommand { get => new DelegateCommand<ProAutoStandby>(ExecuteCommandName); }

        /// <summary>
        /// Only the time is copied into the device's own autoStandby object, and then the
        /// AutoStandby property is sent to the device.
        /// </summary>
        private void ExecuteCommandName(ProAutoStandby obj)
        {
            CurMess.AutoStandby.AutoStandbyTime = obj.AutoStandbyTime;
            UpdateDevProAsyn(Enum_Pro.AutoStandby);
        }

        /// <summary>
        /// Queues the device's auto-standby block on its link.
        /// </summary>
        private void UpdateDevProAsyn(Enum_Pro pro)
        {
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, CurMess.AutoStandby, CFunIndex.FUN_AUTOSTANDBY_SET);
        }

        /// <summary>
        /// The page edits a copy of the device's block; the update copies its time back.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            AutoStandby = (ProAutoStandby)CurMess?.AutoStandby?.Clone();
        }
        #endregion
    }
}
