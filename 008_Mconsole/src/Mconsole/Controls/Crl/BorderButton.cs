using System.Windows.Controls;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// Button whose content draws its own border; base of the FIR item controls.
    /// </summary>
    public class BorderButton : Button
    {
    }
}
