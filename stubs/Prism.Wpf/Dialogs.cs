// Stand-in for Prism 8's WPF dialog service (Prism is not served by the registry): a dialog view
// registered by name is shown in a dialog window, its view model told when it opens and closes.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Prism.Ioc;
using Prism.Regions;

namespace Prism.Services.Dialogs
{
    public interface IDialogWindow
    {
        object Content { get; set; }
        Window Owner { get; set; }
        object DataContext { get; set; }
        Style Style { get; set; }
        IDialogResult Result { get; set; }
        event RoutedEventHandler Loaded;
        event EventHandler Closed;
        event System.ComponentModel.CancelEventHandler Closing;
        void Close();
        void Show();
        bool? ShowDialog();
    }

    public class DialogWindow : Window, IDialogWindow
    {
        public DialogWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // As Prism's dialog window: the title is the view model's.
            SetBinding(TitleProperty, new Binding("Title"));
        }

        public IDialogResult Result { get; set; }
    }

    public class DialogService : IDialogService
    {
        internal static readonly Dictionary<string, Type> Windows = new Dictionary<string, Type>();
        private readonly IContainerExtension _container;

        public DialogService(IContainerExtension container) { _container = container; }

        public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => Open(false, name, parameters, callback, null);
        public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => Open(false, name, parameters, callback, windowName);
        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback) => Open(true, name, parameters, callback, null);
        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => Open(true, name, parameters, callback, windowName);

        private void Open(bool modal, string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName)
        {
            parameters ??= new DialogParameters();
            var window = CreateWindow(windowName);
            var content = ViewRegistry.Create(name) as FrameworkElement
                ?? throw new InvalidOperationException($"The dialog '{name}' is not a FrameworkElement.");
            var aware = content.DataContext as IDialogAware
                ?? throw new InvalidOperationException($"The view model of the dialog '{name}' must implement IDialogAware.");

            // Prism also sets the window's Style from the content's Dialog.WindowStyle; this stub
            // never sets Style.
            window.Content = content;
            window.DataContext = aware;
            // Prism takes the application's active window as the owner; this stub takes the main
            // window, and only once it has loaded.
            if (window.Owner == null && Application.Current?.MainWindow != window && Application.Current?.MainWindow?.IsLoaded == true)
                window.Owner = Application.Current.MainWindow;

            Action<IDialogResult> requestClose = r => { window.Result = r; window.Close(); };
            System.ComponentModel.CancelEventHandler closing = (s, e) => { if (!aware.CanCloseDialog()) e.Cancel = true; };
            // Prism removes its Loaded handler after the first run. This one stays attached, so a
            // second Loaded would subscribe requestClose again.
            window.Loaded += (s, e) => aware.RequestClose += requestClose;
            window.Closing += closing;
            // Prism also unhooks its Closing and Closed handlers, stores the default result back
            // into Result, and clears DataContext; this stub does none of these.
            window.Closed += (s, e) =>
            {
                aware.RequestClose -= requestClose;
                aware.OnDialogClosed();
                window.Content = null;
                callback?.Invoke(window.Result ?? new DialogResult());
            };

            aware.OnDialogOpened(parameters);
            if (modal) window.ShowDialog(); else window.Show();
        }

        private IDialogWindow CreateWindow(string windowName)
        {
            if (!string.IsNullOrEmpty(windowName) && Windows.TryGetValue(windowName, out var named))
                return (IDialogWindow)_container.Resolve(named);
            if (Windows.TryGetValue(string.Empty, out var defaultType))
                return (IDialogWindow)_container.Resolve(defaultType);
            return new DialogWindow();
        }
    }
}

namespace Prism.Ioc
{
    using Prism.Regions;
    using Prism.Services.Dialogs;

    /// <summary>Registration of navigation views, dialogs and dialog windows by name.</summary>
    public static class ViewRegistrationExtensions
    {
        public static IContainerRegistry RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) =>
            RegisterView(registry, typeof(TView), null, name);

        public static IContainerRegistry RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null) =>
            RegisterView(registry, typeof(TView), typeof(TViewModel), name);

        public static IContainerRegistry RegisterDialog<TView>(this IContainerRegistry registry, string name = null) =>
            RegisterView(registry, typeof(TView), null, name);

        public static IContainerRegistry RegisterDialog<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TViewModel : IDialogAware =>
            RegisterView(registry, typeof(TView), typeof(TViewModel), name);

        public static IContainerRegistry RegisterDialogWindow<TWindow>(this IContainerRegistry registry, string name = null) where TWindow : IDialogWindow
        {
            DialogService.Windows[name ?? string.Empty] = typeof(TWindow);
            return registry.Register(typeof(TWindow), typeof(TWindow));
        }

        private static IContainerRegistry RegisterView(IContainerRegistry registry, Type view, Type viewModel, string name)
        {
            ViewRegistry.Register(name ?? view.Name, view, viewModel);
            return registry.Register(typeof(object), view, name ?? view.Name);
        }
    }
}
