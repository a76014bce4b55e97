/*
 * Converts between the names and the values of five device enums: Enum_GPIO_Act_Type, Enum_Side,
 * Enum_Channel_Type, Enum_Effect and Enum_Trigger_Type. The string-to-value methods scan the
 * enum's names in declaration order, compare each one without regard to case, and throw an
 * Exception carrying a fixed message when nothing matches. Every method except the
 * Enum_GPIO_Act_Type pair returns or takes the value as a byte. The reverse methods cast the byte
 * to the enum and call ToString, so they never throw.
 */
using DevOperate.API;
using DevOperate;
using System;

namespace Mconsole.Commom.Helper
{/// <summary>
/// GPIOWebHelper帮助类
/// </summary>
    public class GPIOWebHelper
    {
        #region 枚举
        #region  GPIO指示灯模式
        /// <summary>
        /// GPIO指示灯模式
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Enum_GPIO_Act_Type StringToGPIO_Act_Type(string str)
        {
            // Matching is case-insensitive, and Enum.Parse is given the matched name, so input
            // that differs only in case from a name is accepted.
            foreach (var item in Enum.GetNames(typeof(Enum_GPIO_Act_Type)))
            {
                // str must not be null: calling Equals on it throws NullReferenceException instead
                // of reaching the not-found exception below.
                if (str.Equals(item, StringComparison.InvariantCultureIgnoreCase))
                    return (Enum_GPIO_Act_Type)Enum.Parse(typeof(Enum_GPIO_Act_Type), item);
            }
            // Reached when no name matches, including for an empty string or a name with extra
            // spaces.
            throw new Exception("提取字符有问题");
        }
        /// <summary>
        /// GPIO指示灯模式
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static string StringToGPIO_Act_Type(Enum_GPIO_Act_Type mode)
        {
            // This overload shares its name with the parser above but goes the other way, from
            // value to name.
            return mode.ToString();
        }
        #endregion
        #region  Side
        /// <summary>
        /// Side
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte StringToSide(string str)
        {
            foreach (var item in Enum.GetNames(typeof(Enum_Side)))
            {
                // Same case-insensitive scan as the other parsers; a null str throws
                // NullReferenceException here.
                if (str.Equals(item, StringComparison.InvariantCultureIgnoreCase))

                {
                    var type = (Enum_Side)Enum.Parse(typeof(Enum_Side), item);
                    // The (byte) cast keeps the enum's numeric value, so it is only faithful while
                    // that value fits in a byte.
                    return (byte)type;
                }
            }
            // Thrown when no Enum_Side name matches; callers must catch Exception to tell bad
            // input apart.
            throw new Exception("提取字符有问题");
        }
        #endregion
        #region  ChannelType
        /// <summary>
        /// ChannelType
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte StringToChannelType(string str)
        {
            foreach (var item in Enum.GetNames(typeof(Enum_Channel_Type)))
            {
                if (str.Equals(item, StringComparison.InvariantCultureIgnoreCase))
                {
                    var type = (Enum_Channel_Type)Enum.Parse(typeof(Enum_Channel_Type), item);
                    // Returns the numeric value of the matched member as a byte.
                    return (byte)type;
                }
            }
            throw new Exception("提取字符有问题");
        }
        #endregion
        #region  TEffect
        /// <summary>
        /// TEffect
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte StringToeEffect(string str)
        {
            foreach (var item in Enum.GetNames(typeof(Enum_Effect)))
            {
                if (str.Equals(item, StringComparison.InvariantCultureIgnoreCase))
                {
                    var type = (Enum_Effect)Enum.Parse(typeof(Enum_Effect), item);
                    // Returns the numeric value of the matched Enum_Effect member as a byte.
                    return (byte)type;
                }
            }
            throw new Exception("提取字符有问题");
        }
        #endregion
        #region  TriggerType
        /// <summary>
        /// TriggerType
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte StringToTriggerType(string str)
        {
            foreach (var item in Enum.GetNames(typeof(Enum_Trigger_Type)))
            {
                if (str.Equals(item, StringComparison.InvariantCultureIgnoreCase))
                {
                    var type = (Enum_Trigger_Type)Enum.Parse(typeof(Enum_Trigger_Type), item);
                    // Returns the numeric value of the matched Enum_Trigger_Type member as a byte.
                    return (byte)type;
                }
            }
            throw new Exception("提取字符有问题");
        }
        #endregion
        #region ---反向转的
        /// <summary>
        /// Side
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string SideToString(byte value)
        {
            // Any byte is accepted. A value with no named member comes back as its digits, for
            // example "200".
            var type = (Enum_Side)value;
            return type.ToString();
        }
        /// <summary>
        /// ChannelType
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ChannelTypeToString(byte value)
        {
            // The byte is cast straight to Enum_Channel_Type, so it must be that enum's numeric
            // value, as StringToChannelType returns.
            var type = (Enum_Channel_Type)value;
            return type.ToString();
        }
        /// <summary>
        /// TEffect
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string TEffectToString(byte value)
        {
            var type = (Enum_Effect)value;
            return type.ToString();
        }
        /// <summary>
        /// TriggerType
        /// </summary>
        /// <param name="vlue"></param>
        /// <returns></returns>
        public static string TriggerTypetoStringT(byte vlue)
        {
            // Undefined values again come back as digits rather than throwing.
            var type = (Enum_Trigger_Type)vlue;
            return type.ToString();
        }
        #endregion
        #endregion
    }
}
