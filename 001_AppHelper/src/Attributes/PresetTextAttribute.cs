/*
 * Reads properties by name through reflection. FindProperty matches a property name, or for byte
 * arrays the name on its PresetDataAttribute, ignoring case. GetPresetText converts the value to a
 * chosen type, packing a byte array into a number first, and GetStr reads a byte array as
 * zero-terminated ASCII.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace AppHelper.Attributes
{
    /// <summary>
    /// 按名称(属性名，不分大小写)读出属性值的文本/数值形式
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PresetTextAttribute : Attribute
    {
        /// <summary>
        /// 读出名为 name 的属性并转为 T；字节数组按本机字节序转换(如 2 字节转 ushort)
        /// </summary>
        public static T GetPresetText<T>(object obj, string name)
        {
            // A null obj or an unmatched name leaves pi null, so the method returns default(T).
            PropertyInfo pi = FindProperty(obj, name);
            object value = pi?.GetValue(obj);
            if (value == null)
                return default(T);
            if (value is byte[] bytes)
            {
                // The buffer is at least 8 bytes so ToUInt64 never reads past the end; shorter
                // arrays are zero-padded and only the first 8 bytes of longer ones count. On a
                // little-endian machine {0x34, 0x12} gives 0x1234, that is 4660.
                var buffer = new byte[Math.Max(bytes.Length, 8)];
                Buffer.BlockCopy(bytes, 0, buffer, 0, bytes.Length);
                value = BitConverter.ToUInt64(buffer, 0);
            }
            // Convert.ChangeType throws OverflowException when the number does not fit T, for
            // example 70000 into ushort.
            return (T)Convert.ChangeType(value, typeof(T));
        }

        internal static PropertyInfo FindProperty(object obj, string name)
        {
            // && binds tighter than ||, so the byte[] type check applies only to the
            // attribute-name match; the first matching property in GetProperties order wins.
            return obj?.GetType().GetProperties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(p.GetCustomAttribute<PresetDataAttribute>()?.Name, name, StringComparison.OrdinalIgnoreCase) && p.PropertyType == typeof(byte[]));
        }
    }

    /// <summary>
    /// 以 ASCII 文本存取的定长字节数组(最长 MaxArrayLen 字节，余位补 0)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ByteArray2StrAttribute : PresetDataAttribute
    {
        public ByteArray2StrAttribute(string name, int maxArrayLen) : base(name)
        {
            MaxArrayLen = maxArrayLen;
        }

        public int MaxArrayLen { get; }

        /// <summary>
        /// 名为 name 的字节数组属性的文本(到第一个 0 为止)
        /// </summary>
        public static string GetStr(object obj, string name)
        {
            byte[] bytes = PresetTextAttribute.FindProperty(obj, name)?.GetValue(obj) as byte[];
            if (bytes == null)
                return "";
            int end = Array.IndexOf(bytes, (byte)0);
            // With no zero byte the whole array becomes text; a leading zero gives an empty
            // string.
            return Encoding.ASCII.GetString(bytes, 0, end < 0 ? bytes.Length : end);
        }
    }
}
