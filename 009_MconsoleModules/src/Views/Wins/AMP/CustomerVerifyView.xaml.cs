/*
 * Limits three text boxes to digits. The preview handlers reject any typed text that holds a
 * non-digit. The paste handlers on the two customer ID boxes cancel any text paste, so those boxes
 * accept only keystrokes. The password box has typing filtered but no paste handler here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mconsole.Modules.Views.Wins.AMP
{
    /// <summary>
    /// Interaction logic for CustomerVerifyView.xaml
    /// </summary>
    public partial class CustomerVerifyView : UserControl
    {
        public CustomerVerifyView()
        {
            InitializeComponent();
        }

        private void DeviceCustomerId_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled stops the whole input. A composition of "12a" contains 'a' and is
            // rejected entirely, not trimmed to "12".
            e.Handled = new System.Text.RegularExpressions.Regex("[^0-9]").IsMatch(e.Text);
        }

        private void DeviceCustomerId_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(DataFormats.Text))
            {
                // The paste is cancelled even when the clipboard text is all digits.
                e.CancelCommand();
                e.Handled = true;
            }
        }

        private void OldDeviceCustomerId_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new System.Text.RegularExpressions.Regex("[^0-9]").IsMatch(e.Text);
        }

        private void OldDeviceCustomerId_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(DataFormats.Text))
            {
                e.CancelCommand();
                e.Handled = true;
            }
        }

        private void txtPassword_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new System.Text.RegularExpressions.Regex("[^0-9]").IsMatch(e.Text);
        }
    }
}
