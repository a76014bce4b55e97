using System.Windows;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// Base window of the dialog windows.
    /// </summary>
    public class MCWindow : Window
    {
    }
}
