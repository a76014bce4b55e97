using System.Windows;

namespace Mconsole.Controls.MsgBox.Dialogs
{
    /// <summary>
    /// Tells the user how an operation ended: its message, as information or as an error.
    /// </summary>
    public static class MessageDialogService
    {
        public static void Show(bool success, string message)
        {
            MessageBox.Show(message, string.Empty, MessageBoxButton.OK, success ? MessageBoxImage.Information : MessageBoxImage.Error);
        }
    }
}
