using DevOperate;
using Prism.Mvvm;

namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// 功放设备V I P上限参数模型
    /// </summary>
    public class AMP_V_I_P_UpperModel : BindableBase
    {
        /// <summary>
        /// Assigned through SetProperty, so notification depends on how the AMP_V_I_P_Upper type
        /// compares for equality.
        /// </summary>
        AMP_V_I_P_Upper _AMP_V_I_P_Upper;
        /// <summary>
        /// 功放设备V I P上限参数
        /// </summary>
        public AMP_V_I_P_Upper AMP_V_I_P_Upper { get => _AMP_V_I_P_Upper; set => SetProperty(ref _AMP_V_I_P_Upper, value); }
        bool enable;
        public bool Enable { get => enable; set => SetProperty(ref enable, value); }
    }

}
