// Stand-in for HandyControl's Growl (not served by the registry): shows the notice in a message box
// on the UI thread, and keeps the last one for a reader without a window.
using System.Windows;

namespace HandyControl.Controls
{
    public static class Growl
    {
        public static string LastMessage { get; private set; }

        public static void Success(string message) => Show(message, MessageBoxImage.Information);
        public static void Warning(string message) => Show(message, MessageBoxImage.Warning);
        public static void Error(string message) => Show(message, MessageBoxImage.Error);
        public static void ErrorGlobal(string message) => Show(message, MessageBoxImage.Error);

        private static void Show(string message, MessageBoxImage image)
        {
            LastMessage = message;
            var app = Application.Current;
            if (app == null) return;
            app.Dispatcher.BeginInvoke(() => MessageBox.Show(message, app.MainWindow?.Title ?? string.Empty, MessageBoxButton.OK, image));
        }
    }
}
