using System.Windows;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// Base window of the dialog windows.
    /// </summary>
    public class MCWindow : Window
    {
        /// <summary>
        /// Key of the device the window shows.
        /// </summary>
        public string key { get; set; }
    }
}
