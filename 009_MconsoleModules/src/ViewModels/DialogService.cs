using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Concurrent;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The program's dialog service as the screens name it (DialogService.Instanse): shows a dialog
    /// through Prism's, and closes an open one by name (Dismiss) when the dialog said it is open.
    /// </summary>
    public class DialogService
    {
        public static DialogService Instanse { get; } = new DialogService();

        private readonly ConcurrentDictionary<string, Action> _open = new ConcurrentDictionary<string, Action>();

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            ContainerLocator.Container.Resolve<IDialogService>().ShowDialog(name, parameters, callback);
        }

        /// <summary>Closes the open dialog of that name; false when none is open.</summary>
        public bool Dismiss(string name)
        {
            if (!_open.TryRemove(name, out Action close))
                return false;
            close();
            return true;
        }

        internal void Opened(string name, Action close) => _open[name] = close;

        internal void Closed(string name) => _open.TryRemove(name, out _);
    }
}
