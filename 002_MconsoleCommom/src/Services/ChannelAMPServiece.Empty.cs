/*
 * Exposes channel amplifier operations through IChannelAMPOperated. These cover power limits
 * looked up by key and channel, impedance limits, conversion of a limit between units using a
 * reference impedance and offset, and a handler for output-model changes. In the bodies shown,
 * each query and conversion returns 0 and the handler takes no action. The private overloads work
 * on a DevMess directly, using either a channel selection, an index number with a reference
 * impedance, or a channel name.
 */
using AppHelper;
using DevOperat;
using DevOperate;

namespace Mconsole.Commom.Services
{
    public class ChannelAMPServiece : Interface.IChannelAMPOperated
    {
        #region 根据输出功率获取限制值
        public float GetLimitPower(string key, string channel, Enum_Channel_Type channelType)
        {
            return 0;
        }
        private float GetLimitPower(DevMess mess,ProChannelAMPSel AMPSel)
        {
            return 0;
        }
        private float GetLimitPower(DevMess mess, uint number,float refImpedance)
        {
            return 0;
        }
        private float GetLimitPowerForChannel(DevMess mess, string channel, float refImpedance)
        {
            return 0;
        }
        #endregion

        #region 根据输出阻抗获取功率限制值
        public float GetLimitImpdedance(string key, string channel, Enum_Channel_Type channelType)
        {
            return 0;
        }
        private float GetLimitImpdedance(DevMess mess, uint number, float refImpedance)
        {
            return 0;
        }
        #endregion

        #region 依据输出参考阻抗跟功率限制值进行参考单位的换算

        public float ValueConvert(Enum_UnitType targetUnit, float refImpedance, float limitPower, float offset)
        {
            return 0;
        }

        public float ValueConvert(Enum_UnitType sourceUnit, Enum_UnitType targetUnit, float refImpedance, float value, float offset)
        {
            return 0;
        }
        private decimal PowerToVoltage(float Impedance, decimal P)
        {
            return 0;
        }

        /// <summary>
        /// Static, so it can be called without a service instance, unlike the other conversion
        /// members.
        /// </summary>
        public static double CalculatePower(double voltage, double resistance)
        {
            return 0;
        }
        #endregion
        #region 依据输出模型切换功率限制值

        public void ChannelAMPSelChangeAction(string key, string channel, Enum_Channel_Type channelType)
        {

        }
        #endregion

        public float GetImpdanceMin(string key, string channel, float ImpdanceMin, Enum_Channel_Type channelType)
        {
            return 0;
        }
    }
}
