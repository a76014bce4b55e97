/*
 * Adds to each limit-state row a bindable holder for its voltage, current and gain limits and its
 * mode.
 */
using Prism.Mvvm;

namespace Mconsole.Modules.Models.FunctionModule.AMP
{
    public partial class AMPLimitStateModel
    {
        /// <summary>The row's highest voltage, current and gain and its work mode.</summary>
        public AmpLimitInfo LimitInfo { get; } = new AmpLimitInfo();
    }

    public class AmpLimitInfo : BindableBase
    {
        private float _maxVValue;
        private float _maxCValue;
        private float _maxAmptValue;
        private uint _mode;

        public float MaxVValue { get => _maxVValue; set => SetProperty(ref _maxVValue, value); }

        public float MaxCValue { get => _maxCValue; set => SetProperty(ref _maxCValue, value); }

        public float MaxAmptValue { get => _maxAmptValue; set => SetProperty(ref _maxAmptValue, value); }

        /// <summary>The work mode flags (DevOperate.WorkMode).</summary>
        public uint Mode { get => _mode; set => SetProperty(ref _mode, value); }
    }
}
