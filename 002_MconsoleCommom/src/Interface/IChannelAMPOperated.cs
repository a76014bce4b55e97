using DevOperate;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// 声道增益相关的泛型操作类
    /// </summary>
    public interface IChannelAMPOperated
    {
        /// <summary>
        /// 获取设备输出功率上限
        /// </summary>
        /// <param name="key"></param>
        /// <param name="channel"></param>
        /// <param name="channelType"></param>
        /// <returns></returns>
        float GetLimitPower(string key, string channel, Enum_Channel_Type channelType);

        /// <summary>
        /// 目标单位转化(业务逻辑转化的返回值),逻辑：电压为基础单位，将...所有单位大致转化为电压单位，最后转化为目标单位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetUnit"></param>
        /// <param name="refImpedance"></param>
        /// <returns></returns>
        float ValueConvert(Enum_UnitType targetUnit, float refImpedance, float limitPower, float AMPGain);
        /// <summary>
        /// This overload converts an explicit value from sourceUnit to targetUnit; the one above
        /// starts from limitPower and the amplifier gain instead.
        /// </summary>
        float ValueConvert(Enum_UnitType sourceUnit, Enum_UnitType targetUnit, float refImpedance, float value, float AMPGain);

        /// <summary>
        /// Called when the amplifier selection of a channel changes; key, channel and channel type
        /// identify it as in the other members.
        /// </summary>
        void ChannelAMPSelChangeAction( string key, string channel, Enum_Channel_Type channelType);

        /// <summary>
        /// 根据输出限流最大值等参数, 得出输出阻抗最小值是多少,
        /// </summary>
        /// <param name="key"></param>
        /// <param name="channel"></param>
        /// <param name="ImpdanceMin"></param>
        /// <param name="channelType"></param>
        /// <returns></returns>
        float GetImpdanceMin(string key,string channel,float ImpdanceMin, Enum_Channel_Type channelType);
    }
}
