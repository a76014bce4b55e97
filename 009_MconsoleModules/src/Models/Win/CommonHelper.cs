using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Mconsole.Modules.Models.Win
{
    /// <summary>What a text is checked as.</summary>
    public enum Check
    {
        IPv4,
        Mac,
    }

    public static class CommonHelper
    {
        /// <summary>True when str passes every check: a dotted IPv4 address, or a MAC of six hex pairs split by colons.</summary>
        public static bool CheckStr(Check[] checks, string str)
        {
            return str != null && checks.All(check => check == Check.Mac
                ? Regex.IsMatch(str, "^([0-9A-Fa-f]{2}:){5}[0-9A-Fa-f]{2}$")
                : Regex.IsMatch(str, @"^\d{1,3}(\.\d{1,3}){3}$") && IPAddress.TryParse(str, out IPAddress ip) && ip.AddressFamily == AddressFamily.InterNetwork);
        }
    }
}
