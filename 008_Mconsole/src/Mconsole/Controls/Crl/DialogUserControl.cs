using System.Windows.Controls;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// Base of the content shown in a dialog window.
    /// </summary>
    public class DialogUserControl : UserControl
    {
    }
}
