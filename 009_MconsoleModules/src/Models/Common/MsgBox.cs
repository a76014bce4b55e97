/*
 * Shows an OK message box on the UI thread, with an information or error icon and an empty
 * caption, and waits until it closes.
 */
using Mconsole.Commom;
using System.Windows;

namespace Mconsole.Modules.Models.Common
{
    /// <summary>The console's message box (XMessageBox) for a notice or an error.</summary>
    public static class MsgBox
    {
        public static void Show(string text)
        {
            // Without an Application nothing is shown.
            Application.Current?.Dispatcher.Invoke(() => XMessageBox.Show(text, string.Empty, MessageBoxButton.OK, MessageBoxImage.Information));
        }

        public static void ShowError(string text)
        {
            Application.Current?.Dispatcher.Invoke(() => XMessageBox.Show(text, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error));
        }
    }
}
