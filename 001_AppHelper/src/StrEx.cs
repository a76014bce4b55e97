/*
 * String helpers for display width, quoted joining and byte conversion. The extension methods
 * return UTF-8 or ASCII bytes of a string.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace AppHelper
{
public static class StrEx
    {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetStrLength(string str)
        {
            if (string.IsNullOrEmpty(str)) return 0;

            int num = 0;
            char[] cArray = str.ToCharArray();
            for (int i = 0; i < cArray.Length; i++)
            {
                // A character counts 2 only when Encoding.Default encodes it in exactly two bytes.
                // A character that needs three bytes counts as 1.
                num += System.Text.Encoding.Default.GetByteCount(cArray[i].ToString()) == 2 ? 2 : 1;
            }
            return num;
        }

    /// <summary>
    /// 拼接数组
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string JoinArray(object[] array)
        {
            if (array == null) return string.Empty;
            // Only the listed types survive, and each is wrapped in single quotes without
            // escaping. {"a", 1, true} gives "'a','1'" because bool is dropped.
            return string.Format("{0}", string.Join(",", array.Where(m => m is string || m is short || m is int || m is long || m is float || m is decimal || m is DateTime || m is char).Select(m => string.Format("'{0}'", m)).ToArray()));
        }
        /// <summary>
        /// 拼接数组
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string JoinArray(object[] array, string split)
        {
            if (array == null) return string.Empty;
            return string.Format("{0}", string.Join(split, array.Where(m => m is string || m is short || m is int || m is long || m is float || m is decimal || m is DateTime || m is char).Select(m => string.Format("'{0}'", m)).ToArray()));
        }
     
    
        /// <summary>
        /// 文本的字节(UTF-8)，供写入设备名称等定长字节区
        /// </summary>
        public static byte[] ToHexBytes(this string str)
        {
            // A null string throws here, unlike ToASCIIArray.
            return Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// 文本的 ASCII 字节
        /// </summary>
        public static byte[] ToASCIIArray(this string str)
        {
            // Null becomes an empty array, and characters outside ASCII become '?'.
            return Encoding.ASCII.GetBytes(str ?? "");
        }
    }
}
