/*
 * A ComboBox with no additions, a separate type for styles to target.
 */
using System.Windows.Controls;

namespace Mconsole.Controls.Crl
{
    public class MCComboBox : ComboBox
    {
    }
}
