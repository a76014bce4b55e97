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
        /// A resize starts the typed-input tracking afresh.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            textHasBeenChange = false;
        }
    }
}
