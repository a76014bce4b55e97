/*
 * Noise gate model: it adds to FunctionModelBase a notifying property for the gate's RMS dynamics
 * parameters and one for its bypass switch, both set through SetProperty.
 */
using DevOperate;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// 噪声门
    /// </summary>
    public class NoiseGateModel : FunctionModelBase
    {
        /// <summary>
        /// 噪声门参数值
        /// </summary>
        private ProRmsDrc _rmsDrcValue;
        /// <summary>
        /// 噪声门开关值
        /// </summary>
        private ProBypass _bypasValue;
        public ProRmsDrc RmsDrcsValue { get => _rmsDrcValue; set => SetProperty(ref _rmsDrcValue, value); }
        public ProBypass BypassValue { get => _bypasValue; set => SetProperty(ref _bypasValue, value); }
    }
}
