using System;
using System.Windows;

namespace AppHelper
{
    /// <summary>
    /// Runs an action on the UI thread (directly where there is none, or already on it).
    /// </summary>
    public static class WpfUIHelper
    {
        public static void Invoke(Action action)
        {
            System.Windows.Threading.Dispatcher ui = Application.Current?.Dispatcher;
            if (ui == null || ui.CheckAccess())
                action();
            else
                ui.Invoke(action);
        }
    }
}
