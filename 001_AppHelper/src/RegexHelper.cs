/*
 * Provides regex-based string checks and filters, plus a mapping from WPF key events to short key
 * labels.
 */
using System;

using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    public class RegexHelper
  {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RegexAlphanumeric(string str)
        {
            // Removes everything except ASCII letters and digits, so "a-b_1" becomes "ab1".
            return Regex.Replace(str, "[^a-zA-Z0-9]", "", RegexOptions.Compiled);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNumberAndLetter(string str)
        {
            // The pattern matches any disallowed character, so the result is true only when none
            // are present. An empty string is therefore accepted.
            Regex regex = new Regex("[^a-zA-Z0-9]");
            //range a-z A-z match apart from these
            return !regex.IsMatch(str);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MatchStr(string value, string regexStr)
        {
            Regex tmpRegex = new Regex(regexStr, RegexOptions.None);
            // The test runs on the trimmed text, but the match is taken from the original text.
            if (tmpRegex.IsMatch(value.Trim()))
            {
                Match match = tmpRegex.Match(value);
                return match.Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// get numbers from string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ExtractNumbers(string str)
        {
            // \d in .NET also matches non-ASCII Unicode digits, so those are kept too. "a1b22"
            // gives "122".
            return Regex.Replace(str, @"[^\d]+", "");

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool KeyForTarget(string groupingKey, KeyEventArgs e)
        {
            // Keys with no mapping leave the label empty, so a groupingKey of "" matches any
            // unmapped key.
            var key = string.Empty;
            if (e.Key == Key.System)
                key = "System";
            else if (e.Key >= Key.A && e.Key <= Key.Z)
                key = ((char)('A' + e.Key - Key.A)).ToString();
            else if (e.Key == Key.Subtract || e.Key == Key.OemMinus)
                key = "-";
            else if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                key = "Ctrl";
            else if (e.Key == Key.Add || e.Key == Key.OemPlus)
                key = "+";
            else if (e.Key >= Key.D0 && e.Key <= Key.D9)
                key = ((char)(e.Key - Key.D0 + '0')).ToString();
            else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                key = ((char)('0' + e.Key - Key.NumPad0)).ToString();
            else if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                key = ".";
            return key == groupingKey;
        }
  }
}
