/*
 * Wraps a single ProMixer value for the input/output matrix module, with a plain getter and setter
 * and no change notification.
 */
using DevOperate;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// 输入输出矩阵模块实体类
    /// </summary>
    public class In_Out_MatrixMixModel : FunctionModelBase
    {
        ProMixer _mixerValue;

        /// <summary>
        /// Mixer值
        /// </summary>
        public ProMixer MixerValue { get => _mixerValue; set => _mixerValue = value; }
    }
}
