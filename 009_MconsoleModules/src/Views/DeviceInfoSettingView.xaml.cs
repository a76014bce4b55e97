/*
 * Code-behind for device info settings that advances focus across three-character number segments,
 * builds a shortcut string from modifier keys plus a digit, and caps typed password length.
 * KeyDown records Ctrl, Alt and Shift in flags, then on any other key combines the held modifiers
 * with the digit into ShortKey.
 */
using Mconsole.Controls.Crl;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Ioc;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mconsole.Modules.Views
{
    /// <summary>
    ///     DeviceInfoSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceInfoSettingView : UserControl
    {
        /// <summary>
        /// Result of the last non-modifier key press, with modifiers in CTRL, ALT, SHIFT order,
        /// e.g. "CTRL+SHIFT+7".
        /// </summary>
        public string ShortKey;//快捷指令
        /// <summary>
        /// Set when the matching modifier key goes down and read when the next non-modifier key
        /// arrives.
        /// </summary>
        private bool isCtrl;
        private bool isAlt;
        private bool isShift;

        public DeviceInfoSettingView()
        {
            InitializeComponent();
            this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChanged);
        }

        private void MCTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var mcTextBox = (MCTextBox)sender;
            // Only typed changes in the focused box whose Tag is not "Invalid" can advance focus.
            if (!textHasBeenChange || !mcTextBox.IsFocused || (mcTextBox.Tag != null && mcTextBox.Tag.ToString() == "Invalid"))
            {
                return;
            }

            var numberTextBox = mcTextBox.Parent as NumberTextBox;
            if (mcTextBox.Text.Length == 3)
            {
                numberTextBox.FouceNext();
            }
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.LeftAlt:
                case Key.RightAlt:
                    isAlt = true;
                    break;
                case Key.LeftCtrl:
                case Key.RightCtrl:
                    isCtrl = true;
                    break;
                case Key.LeftShift:
                case Key.RightShift:
                    isShift = true;
                    break;
                default:
                    string lastKey = "";
                    // Top-row and numeric-pad digits both map to "0"–"9" by offset from their zero
                    // key, e.g. NumPad4 − NumPad0 = 4. Any other key leaves lastKey empty.
                    if (Key.D0 <= e.Key && e.Key <= Key.D9)
                        lastKey = Convert.ToInt16(e.Key - Key.D0).ToString();
                    else if (Key.NumPad0 <= e.Key && e.Key <= Key.NumPad9)
                        lastKey = Convert.ToInt16(e.Key - Key.NumPad0).ToString();

                    ShortKey = (isCtrl ? "CTRL+" : "") + (isAlt ? "ALT+" : "") + (isShift ? "SHIFT+" : "") + lastKey;

                    if (ShortKey.Length > 0)
                    {
                        // Drops the dangling plus left when no digit was pressed, so Ctrl then F
                        // gives "CTRL" rather than "CTRL+". An empty ShortKey skips this check.
                        if (ShortKey[ShortKey.Length - 1] == '+')
                            ShortKey = ShortKey.Remove(ShortKey.Length - 1);
                    }
                    break;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void txtPassword_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects typed text once the box already holds eight characters, so typing stops at
            // eight.
            if (txtPassword.Password.Length >= 8)
                e.Handled = true;
        }
    }
}
