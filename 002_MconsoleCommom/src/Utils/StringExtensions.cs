using System;

namespace Mconsole.Commom.Utils
{
    public static class StringExtensions
    {
        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The text as a whole number; 0 when it is none.</summary>
        public static int ToInt(this string value)
        {
            return int.TryParse(value, out int result) ? result : 0;
        }
    }
}
