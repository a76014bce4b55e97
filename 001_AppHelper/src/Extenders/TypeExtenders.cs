/*
 * Type helpers for byte serialization: GetTypeSize gives a field's width in the stream,
 * GetArrayLength always answers null so array lengths come from member attributes, and
 * ByteArrayToMACStr formats a hardware address.
 */
using System;

namespace AppHelper.Extenders
{
    /// <summary>
    /// 字节序列化用的类型扩展
    /// </summary>
    public static class TypeExtenders
    {
        /// <summary>
        /// 值类型在字节流中的宽度：数值类型为其字节数，bool 与 char 各占 1 字节，枚举为其基础类型宽度；
        /// 其它类型(字符串、类)没有固定宽度，返回 0
        /// </summary>
        public static int GetTypeSize(this Type type)
        {
            // Unwrapping first means an enum backed by ushort measures 2 bytes, like ushort
            // itself.
            if (type.IsEnum)
                type = Enum.GetUnderlyingType(type);
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Char:
                    return 1;
                case TypeCode.Int16:
                case TypeCode.UInt16:
                    return 2;
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Single:
                    return 4;
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Double:
                    return 8;
                // Decimal, DateTime, String and every class end up here with 0.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 数组类型本身不带长度，返回 null；固定长度由成员上的 Length/Size 特性给出
        /// </summary>
        public static int? GetArrayLength(this Type type)
        {
            return null;
        }

        /// <summary>
        /// 前 6 字节的 MAC 文本，如 "00-1A-2B-3C-4D-5E"(17 字符)；不足 6 字节为空串
        /// </summary>
        public static string ByteArrayToMACStr(this byte[] mac)
        {
            // BitConverter.ToString gives upper-case hex pairs joined by hyphens; any bytes past
            // the sixth are ignored.
            return mac == null || mac.Length < 6 ? "" : BitConverter.ToString(mac, 0, 6);
        }
    }
}
