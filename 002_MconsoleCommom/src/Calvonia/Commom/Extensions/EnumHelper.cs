using System;
using System.ComponentModel;
using System.Reflection;

namespace Calvonia.Commom.Extensions
{
    /// <summary>
    /// Enum values to their display text and back from their numbers.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// The value's [Description] text, or its name when it has none.
        /// </summary>
        public static string DESCRIPTION<T>(T value) where T : Enum
        {
            FieldInfo field = typeof(T).GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary>
        /// The enum value with this number.
        /// </summary>
        public static T ConvertEnum<T>(int value) where T : Enum
        {
            return (T)Enum.ToObject(typeof(T), value);
        }
    }
}
