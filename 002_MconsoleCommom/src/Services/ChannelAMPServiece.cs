/*
 * Reads a channel's gain-limit value from the device parameter object and converts it between
 * volts, watts and ohms. The public lookups take a device key and a channel name and fetch that
 * device's DevMess from AppConfig.Current().mdevMess. They keep the AMP info rows whose sel
 * matches the channel's gain selection, then choose one row either by output mode or by position
 * among the rows sorted by lowerlimit. The unit stored on the chosen row decides whether the limit
 * goes through ValueConvert. ValueConvert relies on PowerToVoltage and CalculatePower for the
 * logarithmic steps.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Mconsole.Commom.Services
{
    /// <summary>
    /// 通道增益服务
    /// </summary>
    public class ChannelAMPServiece : IChannelAMPOperated
    {
        /// <summary>
        /// 根据键值限制读取通道增益，DM、MC
        /// </summary>
        /// <param name="key"></param>
        /// <param name="channel">DM00-DM3F/MCLR/MCHR</param>
        /// <param name="channelType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetLimitPower(string key, string channel, Enum_Channel_Type channelType) {
            var mess = AppConfig.Current().mdevMess[key];
            // The channel name keys diChannelAMPSel, whose entry carries the selection (sel) and
            // output mode (guim1) that the private overload matches on.
            ProChannelAMPSel AMPSel = mess.GetParameterObj().diChannelAMPSel[channel];
            return GetLimitPower(mess, AMPSel);
        }

        /// <summary>
        /// 根据通道号、增益限制读取通道限制功率
        /// </summary>
        /// <param name="mess"></param>
        /// <param name="AMPSel"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private float GetLimitPower(DevMess mess, ProChannelAMPSel AMPSel) {
            string channel = AMPSel.channel;
            // Only rows whose sel equals the channel's selection are candidates, and the mode test
            // below narrows them to one row.
            var ampInfoList = mess.GetParameterObj().lst_ChannelAMPInfo.Where(p => p.sel == AMPSel.sel).ToList();
            // The AMP row of the channel's output mode (guim1) holds the limit; a limit in volts is
            // turned into watts at the channel's reference impedance.
            var ampInfo = ampInfoList.FirstOrDefault(p => p.mode == AMPSel.guim1);
            // If no row has that mode, FirstOrDefault yields null and reading format throws
            // NullReferenceException.
            if (ampInfo.format.unit == Enum_UnitType.V) {
                float refImpedance = mess.GetParameterObj().diAnalogCoreParam[channel + "_OP_REFI"].fAnalogCoreValue;
                // Example: a lowerlimit of 10 at a reference impedance of 8 goes through the
                // V-to-W branch of ValueConvert and comes back as 250.9691.
                return ValueConvert(Enum_UnitType.V, Enum_UnitType.W, refImpedance, (float)ampInfo.lowerlimit, 0);
            }
            // Any unit other than V is returned exactly as stored, without conversion.
            return (float)ampInfo.lowerlimit;
        }
        /// <summary>
        /// 根据通道号和参考阻抗查找当前限制功率
        /// </summary>
        /// <param name="mess"></param>
        /// <param name="number"></param>
        /// <param name="refImpedance"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private float GetLimitPower(DevMess mess, uint number, float refImpedance) {
            // This overload picks the row by position rather than by mode. Rows of the channel's
            // mADAmp are sorted ascending by lowerlimit and indexed by mADAmpIndex, so limits
            // {-20, -10, 0} with index 2 give 0.
            ProChannel ch = mess.GetParameterObj().lstChannels[number];
            var ampInfoList = mess.GetParameterObj().lst_ChannelAMPInfo.Where(p => p.sel == (uint)ch.mADAmp).ToList();
            var ampInfo = ampInfoList.OrderBy(p => p.lowerlimit).ToList();
            // The unit is read from the lowest-limit row and applied to whichever row the index
            // picks. An index at or past the row count throws ArgumentOutOfRangeException.
            if (ampInfo[0].format.unit == Enum_UnitType.V) {
                return ValueConvert(Enum_UnitType.V, Enum_UnitType.W, refImpedance, (float)ampInfo[ch.mADAmpIndex].lowerlimit, 0);
            }
            else {
                return (float)ampInfo[ch.mADAmpIndex].lowerlimit;
            }
        }

        /// <summary>
        /// 根据通道号读取通道限制功率
        /// </summary>
        /// <param name="mess"></param>
        /// <param name="channel"></param>
        /// <param name="refImpedance"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private float GetLimitPowerForChannel(DevMess mess, string channel, float refImpedance) {
            ProChannelAMPSel AMPSel = new ProChannelAMPSel();
            AMPSel = mess.GetParameterObj().diChannelAMPSel[channel];
            var ampInfoList = mess.GetParameterObj().lst_ChannelAMPInfo.Where(p => p.sel == AMPSel.sel).ToList();
            // Here guim1 is used as a position in the lowerlimit-sorted rows, not matched against
            // mode as in the selection-based GetLimitPower.
            var ampInfo = ampInfoList.OrderBy(p => p.lowerlimit).ToList();
            if (ampInfo[0].format.unit == Enum_UnitType.V) {
                return ValueConvert(Enum_UnitType.V, Enum_UnitType.W, refImpedance, (float)ampInfo[AMPSel.guim1].lowerlimit, 0);
            }
            else {
                return (float)ampInfo[AMPSel.guim1].lowerlimit;
            }
        }

        /// <summary>
        /// 根据键值限制读取通道阻抗限制值，DM、MC
        /// </summary>
        /// <param name="key"></param>
        /// <param name="channel"></param>
        /// <param name="channelType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetLimitImpdedance(string key, string channel, Enum_Channel_Type channelType) {
            var mess = AppConfig.Current().mdevMess[key];
            var parameter = mess.GetParameterObj();
            uint number = 0;
            float refImpedance = 0;
            // DM channels resolve their channel number through diChannelAMPSel and their reference
            // impedance through the "<channel>_OP_REFI" analog-core entry.
            if (channelType == Enum_Channel_Type.DM) {
                var item = parameter.diChannelAMPSel[channel];
                number = item.number;//通道号通常为从0开始的整数
                refImpedance = parameter.diAnalogCoreParam[channel + "_OP_REFI"].fAnalogCoreValue;
            }
            else if (channelType == Enum_Channel_Type.MC) {
                // For MC, only the exact name MCLR selects the left MC index. Any other name, MCHR
                // included, uses the right one, and both share fOthermeteRefi as reference
                // impedance.
                if (channel == "MCLR") {
                    var item = parameter.DiChannelMCSel[parameter.usLeftMCIndex];
                    number = item.number;
                }
                else {
                    var item = parameter.DiChannelMCSel[parameter.usRightMCIndex];
                    number = item.number;
                }

                refImpedance = parameter.fOthermeteRefi;
            }
            // For a channel type other than DM or MC, number and refImpedance stay 0, so channel 0
            // is looked up and the ohm result is scaled by zero.
            return GetLimitImpdedance(mess, number, refImpedance);

        }

        /// <summary>
        /// 根据通道号和增益限制值查找当前限制阻抗
        /// </summary>
        /// <param name="mess"></param>
        /// <param name="number"></param>
        /// <param name="refImpedance"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private float GetLimitImpdedance(DevMess mess, uint number, float refImpedance) {
            // Picks the row the same way as the power overload (sorted by lowerlimit, indexed by
            // mADAmpIndex) and turns it into ohms. V and W sources share the formula ref ×
            // 10^(−value/20 − offset/20), so ref 8 with a limit of 20 gives 0.8.
            var chan = mess.GetParameterObj().lstChannels[number];
            var ampInfoList = mess.GetParameterObj().lst_ChannelAMPInfo.Where(p => p.sel == (uint)chan.mADAmp).ToList();
            ampInfoList = ampInfoList.OrderBy(p => p.lowerlimit).ToList();
            if (ampInfoList[0].format.unit == Enum_UnitType.V) {
                return ValueConvert(Enum_UnitType.V, Enum_UnitType.Ω, refImpedance, (float)ampInfoList[chan.mADAmpIndex].lowerlimit, 0);
            }
            else {
                return ValueConvert(Enum_UnitType.W, Enum_UnitType.Ω, refImpedance, (float)ampInfoList[chan.mADAmpIndex].lowerlimit, 0);
            }
        }

        /// <summary>
        /// 阻抗，功率，电压，增益间的换算
        /// </summary>
        /// <param name="targetUnit"></param>
        /// <param name="refImpedance"></param>
        /// <param name="limitPower"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float ValueConvert(Enum_UnitType targetUnit, float refImpedance, float limitPower, float offset) {
            // limitPower is taken as the source value whatever its unit and mapped to targetUnit.
            // Any target other than Ω, W or V leaves the result at 0.
            float num = 0f;
            switch (targetUnit) {
                case Enum_UnitType.Ω:
                    // Example: refImpedance 8, limitPower 20 and offset 0 give 8 × 10^−1 = 0.8.
                    num = refImpedance * (float)Math.Pow(10.0, -(double)(limitPower / 20.0) - (double)(offset / 20.0));
                    break;
                case Enum_UnitType.W:
                    // PowerToVoltage gives sqrt(ref × 10^(P/10)), so V²/R inside CalculatePower is
                    // 10^(P/10) again. With P = 10 and ref 8 the voltage is 8.9442719 and the
                    // result is 250 plus offset.
                    num = (float)(ChannelAMPServiece.CalculatePower((double)this.PowerToVoltage(refImpedance, (decimal)limitPower), (double)refImpedance) + (double)offset);
                    break;
                case Enum_UnitType.V:
                    num = (float)(this.PowerToVoltage(refImpedance, (decimal)limitPower) + (decimal)offset);
                    break;
            }
            return num;

        }

        /// <summary>
        /// 值转换
        /// </summary>
        /// <param name="sourceUnit"></param>
        /// <param name="targetUnit"></param>
        /// <param name="refImpedance"></param>
        /// <param name="value"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float ValueConvert(Enum_UnitType sourceUnit, Enum_UnitType targetUnit, float refImpedance, float value, float offset) {
            // Dispatches on the pair of units. A same-unit pair only adds offset, and any source
            // unit other than Ω, W or V returns 0.
            float num = 0f;
            if (sourceUnit == Enum_UnitType.Ω) {
                switch (targetUnit) {
                    case Enum_UnitType.Ω:
                        num = value + offset;
                        break;
                    case Enum_UnitType.W:
                        // Builds a voltage sqrt(value × ref) and passes value as the resistance,
                        // so V²/R inside CalculatePower reduces to refImpedance.
                        num = (float)ChannelAMPServiece.CalculatePower(Math.Sqrt((double)(value * refImpedance)), (double)value) + offset;
                        break;
                    case Enum_UnitType.V:
                        num = (float)Math.Sqrt((double)(value * refImpedance)) + offset;
                        break;
                }
            }
            else if (sourceUnit == Enum_UnitType.W) {
                switch (targetUnit) {
                    case Enum_UnitType.Ω:
                        num = (float)Math.Pow(10.0, -(double)(value / 20f) - (double)(offset / 20f)) * refImpedance;
                        break;
                    case Enum_UnitType.W:
                        num = value + offset;
                        break;
                    case Enum_UnitType.V:
                        num = (float)(this.PowerToVoltage(refImpedance, (decimal)value) + (decimal)offset);
                        break;
                }
            }
            else if (sourceUnit == Enum_UnitType.V) {
                switch (targetUnit) {
                    case Enum_UnitType.Ω:
                        num = refImpedance * (float)Math.Pow(10.0, -(double)(value / 20f) - (double)(offset / 20f));
                        break;
                    case Enum_UnitType.W:
                        // Example: value 10 at ref 8 gives 10 × log10(10²/8/1E-25/10) = 250.9691,
                        // plus offset.
                        num = (float)(ChannelAMPServiece.CalculatePower((double)value, (double)refImpedance) + (double)offset);
                        break;
                    case Enum_UnitType.V:
                        num = value + offset;
                        break;
                }
            }
            return num;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal PowerToVoltage(float Impedance, decimal P) {
            // Computes sqrt(Impedance × 10^(P/10)) in double, rounds it to seven decimals through
            // a formatted string and parses it back into a decimal. For example, Impedance 8 and P
            // 10 give sqrt(80) = 8.9442719. A negative product gives NaN, which decimal.Parse
            // rejects with FormatException.
            return decimal.Parse(Math.Sqrt((double)Impedance * Math.Pow(10.0, (double)((float)((double)P / 10.0)))).ToString("0.0000000"), System.Globalization.NumberStyles.Float);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double CalculatePower(double voltage, double resistance) {
            // Returns 10 × log10(V²/R / 1E-25 / 10) rounded to four decimals, so voltage 1 and
            // resistance 8 give 230.9691. Zero voltage yields negative infinity, which Math.Round
            // keeps.
            return Math.Round(10.0 * Math.Log10(voltage * voltage / resistance / 1E-25 / 10.0), 4);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChannelAMPSelChangeAction(string key, string channel, Enum_Channel_Type channelType) {
            return;
        }

        /// <summary>
        /// 获取当前数据的最小阻抗
        /// </summary>
        /// <param name="key"></param>
        /// <param name="channel"></param>
        /// <param name="ImpdanceMin"></param>
        /// <param name="channelType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetImpdanceMin(string key, string channel, float ImpdanceMin, Enum_Channel_Type channelType) {
            // Starts from a fresh ChanImpedanceParam, which is replaced by the MC or DM dictionary
            // entry for the channel. Other channel types keep the fresh instance.
            var mess = AppConfig.Current().mdevMess[key];
            ChanImpedanceParam Impedance = new ChanImpedanceParam();
            if (channelType == Enum_Channel_Type.MC) {
                Impedance = mess.GetParameterObj().DiMCchanImpedanceParam[channel];
            }
            else if (channelType == Enum_Channel_Type.DM) {
                Impedance = mess.GetParameterObj().DichanImpedanceParam[channel];
            }
            // The caller's ImpdanceMin is the fallback. A guim1 detect flag of 1 wins first, then
            // the mode-specific flag (guim3 for DM, guim2 otherwise) selects aImpedanceMin.
            float num = ImpdanceMin;
            if (Impedance.guim1MinDetect == 1) {
                num = Impedance.aImpedanceGuim1min;
            }
            else if ((channelType == Enum_Channel_Type.DM ? Impedance.guim3MinDetect : Impedance.guim2MinDetect) == 1) {
                num = Impedance.aImpedanceMin;
            }
            return num;
        }
    }
}
