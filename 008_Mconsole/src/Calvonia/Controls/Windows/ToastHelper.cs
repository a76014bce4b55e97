using System.Windows;

namespace Calvonia.Controls.Windows
{
    /// <summary>
    /// Short notices to the user.
    /// </summary>
    public static class ToastHelper
    {
        public static void ShowWarning(string message)
        {
            MessageBox.Show(message, "", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
