/*
 * Code-behind that limits typed input in the view's number boxes to digits and moves focus to the
 * next segment once a segment holds three characters. PreviewTextInput sets the change flag that
 * the TextChanged handler checks before it advances focus.
 */
using Mconsole.Controls.Crl;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Ioc;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mconsole.Modules.Views
{
    /// <summary>
    ///     AddNetDeviceView.xaml 的交互逻辑
    /// </summary>
    public partial class AddNetDeviceView : UserControl
    {
        public AddNetDeviceView()
        {
            InitializeComponent();
            this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChanged);
        }

        private void MCTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var mcTextBox = (MCTextBox)sender;
            // Returns unless typing has set the change flag, the box has focus, and its Tag is not
            // "Invalid".
            if (!textHasBeenChange || !mcTextBox.IsFocused || (mcTextBox.Tag != null && mcTextBox.Tag.ToString() == "Invalid"))
            {
                return;
            }

            var numberTextBox = mcTextBox.Parent as NumberTextBox;
            // A full three-character segment such as "192" hands focus to the next box of the
            // parent NumberTextBox.
            if (mcTextBox.Text.Length == 3)
            {
                numberTextBox.FouceNext();
            }
        }

        private void txt_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // IsMatch succeeds when the input holds any digit, so input such as "a" is marked
            // handled and dropped.
            if (!new Regex("[0-9]+").IsMatch(e.Text))
            {
                e.Handled = true;
            }

            // The flag is set even when the input is rejected, and it turns on auto-advance in
            // MCTextBox_TextChanged.
            textHasBeenChange = true;
        }
    }
}
