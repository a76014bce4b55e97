/*
 * Shows a container-resolved view as a modal window centred over the main window.
 */
using Prism.Ioc;
using System.Windows;

namespace Mconsole.Modules.Dialog
{
    public partial class DialogHelper
    {
        /// <summary>Shows the view registered under viewName in a dialog over the main window.</summary>
        public void ShowDialogAsHandyControl(string viewName)
        {
            // Invoke runs on the UI thread and waits, so the caller stays blocked until the dialog
            // closes. Without an Application nothing is shown.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                var window = new Window
                {
                    Content = ContainerLocator.Container.Resolve<object>(viewName),
                    Owner = Application.Current.MainWindow,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };
                window.ShowDialog();
            });
        }
    }
}
