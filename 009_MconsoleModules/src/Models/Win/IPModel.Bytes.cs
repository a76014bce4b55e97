using System.Linq;

namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// The address as text (empty while no part is filled) and as the four bytes a block carries.
    /// </summary>
    public partial class IPModel
    {
        public override string ToString() => IPA + IPB + IPC + IPD == string.Empty ? string.Empty : GetIP();

        public byte[] Address_bytes => ToString() == string.Empty ? new byte[4] : GetIP().Split('.').Select(part => byte.Parse(part == string.Empty ? "0" : part)).ToArray();
    }
}
