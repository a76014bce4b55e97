using System;
using System.Linq;

namespace Mconsole.Commom.Helper
{
    /// <summary>
    /// How a parameter value is written into a controller frame.
    /// </summary>
    public static class ParamType
    {
        public const string Byte = nameof(Byte);
        public const string Float = nameof(Float);
        public const string NoParam = nameof(NoParam);
        public const string ObjectTemp = nameof(ObjectTemp);
        public const string TMC2138Speed = nameof(TMC2138Speed);
        public const string TMC2138Start = nameof(TMC2138Start);
        public const string TMC2138Reverse = nameof(TMC2138Reverse);
        public const string TMC2138Step = nameof(TMC2138Step);
    }

    public partial class DevHelper
    {
        /// <summary>
        /// Two upper-case hex digits a byte, e.g. {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        public static string toHexString(byte[] data)
        {
            return data == null ? "" : Convert.ToHexString(data);
        }

        /// <summary>
        /// A value as the frame carries it: one byte for Byte, nothing for NoParam, else a
        /// little-endian float.
        /// </summary>
        public static byte[] GetParamBytes(string paramType, float value)
        {
            switch (paramType)
            {
                case ParamType.Byte:
                    return new[] { (byte)value };
                case ParamType.NoParam:
                    return new byte[0];
                default:
                    return BitConverter.GetBytes(value);
            }
        }
    }
}
