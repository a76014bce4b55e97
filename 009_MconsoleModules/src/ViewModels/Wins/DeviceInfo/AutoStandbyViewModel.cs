using DevOperate;
using Mconsole.Commom.Log;
using Mconsole.Commom.MVVM;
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
        /// Both properties query DevManager on every read, so they always reflect whichever device
        /// is current.
        /// </summary>
        public DevMess CurMess { get => DevManager.getCurDevMess(); }
        public DevRelatedInfo CurDevRel { get => DevManager.getCurDevRelated(); }
        #endregion

        #region  属性
        private ProAutoStandby autoStandby;

        public ProAutoStandby AutoStandby
        {
            get { return autoStandby; }
            set { autoStandby = value; }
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
            CurDevRel.autoStandby.AutoStandbyTime = obj.AutoStandbyTime;
            UpdateDevProAsyn(Enum_Pro.AutoStandby);
        }
        #endregion
    }
}
