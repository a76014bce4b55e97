using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The address input state of the add-device dialog.
    /// </summary>
    public partial class AddNetDeviceView : UserControl
    {
        /// <summary>
        /// Set once the user has typed into an address part; text set from code leaves it unset.
        /// </summary>
        private bool textHasBeenChange;

        /// <summary>
        /// The plain layout stretches with the dialog; a resize needs no work of its own.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }
}
