using DevOperate;
using Mconsole.Modules.Models.Win;
using Mconsole.Modules.ViewModels.FunctionModule.AMP;
using Mconsole.Services;
using Prism.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    public class AMPInfoViewModel : AMPBaseModel
    {
        public AMPInfoViewModel() : base()
        {
        }

        /// <summary>
        /// Whether the limit values are shown.
        /// </summary>
        private bool _LimitVisible;
        /// <summary>
        /// 限值显示状态
        /// </summary>
        public bool LimitVisible
        {
            get { return _LimitVisible; }
            set { SetProperty(ref _LimitVisible, value); }
        }

        private ObservableCollection<AMP_V_I_P_UpperModel> _LimitList;
        /// <summary>
        /// The amplifier's voltage, current and power limits, one row per work mode and output mode.
        /// </summary>
        public ObservableCollection<AMP_V_I_P_UpperModel> LimitList
        {
            get { return _LimitList; }
            set { SetProperty(ref _LimitList, value); }
        }

        private DelegateCommand<AMP_V_I_P_UpperModel> _LimitChangedCommand;
        public DelegateCommand<AMP_V_I_P_UpperModel> LimitChangedCommand =>
            _LimitChangedCommand ?? (_LimitChangedCommand = new DelegateCommand<AMP_V_I_P_UpperModel>(ExecuteLimitChanged));

        /// <summary>
        /// Shows the limits the device message holds and asks the device for its mode list, which
        /// replaces them when it comes.
        /// </summary>
        protected override void CreateData()
        {
            RefreshLimits();
            DevOperateRelevantMethod.Instance?.ReadAMPLimits(CurDevRel, CurMess, RefreshLimits);
        }

        /// <summary>
        /// One limit row per entry of the device's mode list (AMP_V_I_P_Upper).
        /// </summary>
        private void RefreshLimits()
        {
            List<AMP_V_I_P_Upper> limits = CurMess?.AMP_V_I_P_Upper ?? new List<AMP_V_I_P_Upper>();
            LimitList = new ObservableCollection<AMP_V_I_P_UpperModel>(limits.Select(p => new AMP_V_I_P_UpperModel { AMP_V_I_P_Upper = p, Enable = !Lock }));
            LimitVisible = LimitList.Count > 0;
        }

        /// <summary>
        /// A changed limit row sends the device's whole mode list, the block the device reads it from.
        /// </summary>
        private void ExecuteLimitChanged(AMP_V_I_P_UpperModel item)
        {
            if (item == null || !item.Enable || CurMess?.AMP_V_I_P_Upper == null) return;
            DevOperateRelevantMethod.Instance.SendBlock(CurDevRel, CurMess.AMP_V_I_P_Upper, CFunIndex.AMP_V_I_P);
        }
    }
}
