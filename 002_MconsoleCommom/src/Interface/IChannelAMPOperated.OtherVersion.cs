/*
 * Channel amplifier operations keyed by device key, channel and channel type: limit-power and
 * minimum-impedance lookups, unit conversions using reference impedance and amplifier gain, and a
 * selection-change action.
 */
using DevOperate;

namespace Mconsole.Commom.Interface;

public interface IChannelAMPOperated
{
	float GetLimitPower(string key, string channel, Enum_Channel_Type channelType);

	float ValueConvert(Enum_UnitType targetUnit, float refImpedance, float limitPower, float AMPGain);

	float ValueConvert(Enum_UnitType sourceUnit, Enum_UnitType targetUnit, float refImpedance, float value, float AMPGain);

	void ChannelAMPSelChangeAction(string key, string channel, Enum_Channel_Type channelType);

	float GetImpdanceMin(string key, string channel, float ImpdanceMin, Enum_Channel_Type channelType);
}
