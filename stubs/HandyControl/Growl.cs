// Stand-in for HandyControl's Growl (not served by the registry): shows the notice in a message box
// on the UI thread.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace HandyControl.Controls
{
    public static class Growl
    {
        public static void Success(string message) => Show(message, 0);
        public static void Warning(string message) => Show(message, 1);
        public static void Error(string message) => Show(message, 2);
        public static void ErrorGlobal(string message) => Show(message, 2);

        private static void Show(string message, int kind)
        {
            // Without WPF loaded in the process there is no window to show it in.
            if (AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "PresentationFramework"))
                ShowBox(message, kind);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowBox(string message, int kind)
        {
            var app = Application.Current;
            if (app == null) return;
            MessageBoxImage image = kind == 0 ? MessageBoxImage.Information : kind == 1 ? MessageBoxImage.Warning : MessageBoxImage.Error;
            app.Dispatcher.BeginInvoke(() => MessageBox.Show(message, app.MainWindow?.Title ?? string.Empty, MessageBoxButton.OK, image));
        }
    }
}
