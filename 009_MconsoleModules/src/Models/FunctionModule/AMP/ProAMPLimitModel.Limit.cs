using DevOperate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.Models.FunctionModule.AMP
{
    /// <summary>
    /// A row of the amplifier limit screen: its kind (2 sensitivity, 3 work mode, 4 output mode), its
    /// name, its controls (Param) and whether it is shown, enabled and under the lock.
    /// </summary>
    public partial class ProAMPLimitModel
    {
        private AmpParamList _param = new AmpParamList();
        private bool _lockContorlVisibility = true;
        private bool _isEnable = true;
        private bool _isLockControl = true;
        private string _errorInfo;

        public ProAMPLimitModel() { }

        public ProAMPLimitModel(int type, string name)
        {
            LimitType = type;
            Name = name;
        }

        public int LimitType { get; }

        public string Name { get; }

        public AmpParamList Param { get => _param; set => SetProperty(ref _param, value); }

        /// <summary>The row's number controls.</summary>
        public AmpParamList NumUpDownExVmls => Param;

        public IEnumerable<ParamModel> NewDevParam => Param.SelectMany(p => p.ParamModels);

        public bool LockContorlVisibility { get => _lockContorlVisibility; set => SetProperty(ref _lockContorlVisibility, value); }

        public bool IsEnable { get => _isEnable; set => SetProperty(ref _isEnable, value); }

        public bool IsLockControl { get => _isLockControl; set => SetProperty(ref _isLockControl, value); }

        public string ErrorInfo { get => _errorInfo; set => SetProperty(ref _errorInfo, value); }

        public Action BeforeFunc { get; set; }

        public Action<ProAMPLimitModel, AMPLimitStateModel> ParamAction { get; set; }

        public Action<ProAMPLimitModel, AMPLimitStateModel> GotFocusedAction { get; set; }
    }
}
