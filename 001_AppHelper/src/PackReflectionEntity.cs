/*
 * Converts an object's simple public properties to and from a delimited string, and reads them
 * back by searching for each property name. GetEntityToString writes each non-null string, int,
 * bool, DateTime or float property as marker, name, marker, value, then (char)30.
 * GetEntityStringToEntity creates a new T, finds each property's name between markers, and parses
 * the value through GetObject. Serialize produces a different name-separator-value format with its
 * own delimiters.
 */
using System;

using System.Reflection;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    public class PackReflectionEntity<T>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEntityToString(T t)
        {
            // Property values of other types are skipped entirely, so they do not survive a round
            // trip.
            string str = string.Empty;
            foreach (var p in t.GetType().GetProperties())
            {
                if (p.GetValue(t, null) != null)
                {
                    //判断类型是否为String
                    if (p.PropertyType == typeof(string))
                    {
                        str += Signs.Signs._31Sign.ToString() + p.Name + Signs.Signs._31Sign.ToString() + p.GetValue(t, null) + (char)30;
                    }
                    else if (p.PropertyType == typeof(int) || p.PropertyType == typeof(int?))
                    {
                        str += Signs.Signs._31Sign.ToString() + p.Name + Signs.Signs._31Sign.ToString() + p.GetValue(t, null) + (char)30;
                    }
                    else if (p.PropertyType == typeof(bool) || p.PropertyType == typeof(bool?))
                    {
                        str += Signs.Signs._31Sign.ToString() + p.Name + Signs.Signs._31Sign.ToString() + p.GetValue(t, null) + (char)30;
                    }
                    else if (p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(DateTime?))
                    {
                        // Dates are written with second precision as "yyyy-MM-dd HH:mm:ss", so
                        // milliseconds are lost.
                        str += Signs.Signs._31Sign.ToString() + p.Name + Signs.Signs._31Sign.ToString() + ((DateTime)p.GetValue(t, null)).ToString("yyyy-MM-dd HH:mm:ss") + (char)30;
                    }
                    else if (p.PropertyType == typeof(float) || p.PropertyType == typeof(float?))
                    {
                        str += Signs.Signs._31Sign.ToString() + p.Name + Signs.Signs._31Sign.ToString() + p.GetValue(t, null) + (char)30;
                    }
                }
            }
            return str;
        }
        /// <summary>
        /// 根据根据规则 转换成对象
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetEntityStringToEntity(string str)
        {
            // T needs a public parameterless constructor. Properties that are absent from str or
            // fail to parse keep their defaults.
            T t = Activator.CreateInstance<T>();

            foreach (var p in t.GetType().GetProperties())
            {

                string nameMark = Signs.Signs._31Sign.ToString();
                string endMark = (char)30+"";
                // Surrounding the name with markers on both sides stops "Id" from matching inside
                // "UserId".
                int index = str.IndexOf(nameMark + p.Name + nameMark);
                if (index < 0)
                    continue;
                // The 2 skips the two markers around the name, which holds only while the marker
                // string is one character long.
                int start = index + 2 + p.Name.Length;
                // The value runs to the next (char)30, so a string value that contains that
                // character comes back cut at that point.
                int end = str.IndexOf(endMark, start);

                if (start < 0 || end < 0)
                    continue;

                string value = str.Substring(start, end - start);
                object obj = GetObject(p, value);
                if (obj == null)
                    continue;

                // Read-only properties are parsed but never assigned.
                if (p.CanWrite)
                    p.SetValue(t, obj, null);

            }

            return t;
        }

        /// <summary>
        /// Converts the text to the property's type using invariant-free TryParse. A failed parse
        /// or an unsupported type returns null, which tells the caller to skip the property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object GetObject(PropertyInfo p, string value)
        {

            //判断类型是否String
            if (p.PropertyType == typeof(string))
            {
                return value;
            }
            else if (p.PropertyType == typeof(int) || p.PropertyType == typeof(int?))
            {
                int parsed;
                if (int.TryParse(value, out parsed))
                    return parsed;
                return null;
            }
            else if (p.PropertyType == typeof(bool) || p.PropertyType == typeof(bool?))
            {
                bool parsed;
                if (bool.TryParse(value, out parsed))
                    return parsed;
                return null;
            }
            else if (p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(DateTime?))
            {
                DateTime parsed;
                if (DateTime.TryParse(value, out parsed))
                    return parsed;
                return null;
            }
            else if (p.PropertyType == typeof(float) || p.PropertyType == typeof(float?))
            {
                float parsed;
                if (float.TryParse(value, out parsed))
                    return parsed;
                return null;
            }
            return null;
        }

        /// <summary>
        /// The method's own T hides the class's T, and properties come from that static type rather
        /// than from the runtime type that GetEntityToString uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Serialize<T>(T instance)
        {
            string content = string.Empty;
            foreach (var p in typeof(T).GetProperties())
            {
                if (p.GetValue(instance, null) != null)
                    content += p.Name + Signs.Signs.TittleSign.ToString() + p.GetValue(instance, null) + Signs.Signs._31Sign.ToString();
            }

            return content;
        }
    }
}
