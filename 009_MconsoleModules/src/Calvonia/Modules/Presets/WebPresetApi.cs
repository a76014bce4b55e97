using Prism.Services.Dialogs;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;

namespace Calvonia.Modules
{
    /// <summary>
    /// Where the device preset window keeps its presets: in files on this PC, or with the web service.
    /// </summary>
    public enum BindingModeType
    {
        File,
        Web,
    }

    public class BindingEngine
    {
        public static BindingEngine Current { get; } = new BindingEngine();

        public BindingModeType BindingMode { get; set; } = BindingModeType.File;
    }

    public static class ApplicationBindingEngine
    {
        extension(Application application)
        {
            public BindingEngine BindingEngine => BindingEngine.Current;
        }
    }

    /// <summary>
    /// The web service's preset requests: a request path is asked of the service's address (a
    /// setting, this machine unless set) and its answer text is returned; null when it fails.
    /// </summary>
    public static class API
    {
        public static string BaseAddress { get; set; } = "http://127.0.0.1:8080/";

        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public static async Task<string> CreateSessionAndGetResponseAsync(string request)
        {
            try
            {
                return await Client.GetStringAsync(new Uri(new Uri(BaseAddress), request)).ConfigureAwait(false);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public static class ApiZoo
    {
        /// <summary>
        /// An answer of the web service is hex text of a whole number of bytes.
        /// </summary>
        public static bool CheckResponse(string response)
        {
            return !string.IsNullOrEmpty(response) && response.Length % 2 == 0 && response.All(Uri.IsHexDigit);
        }
    }

    public static class DataConvert
    {
        public static string Convert(byte[] bytes) => System.Convert.ToHexString(bytes ?? new byte[0]);

        public static byte[] ConvertHexString(string hex) => System.Convert.FromHexString(hex ?? string.Empty);

        public static byte[] DoBytes(uint value) => BitConverter.GetBytes(value);
    }

    /// <summary>
    /// A dialog asked for through the event aggregator: its name, parameters and what runs when it closes.
    /// </summary>
    public class DialogInfo
    {
        public DialogInfo(string name, IDialogParameters parameters, Action<IDialogResult> callback = null)
        {
            Name = name;
            Parameters = parameters;
            Callback = callback;
        }

        public string Name { get; }
        public IDialogParameters Parameters { get; }
        public Action<IDialogResult> Callback { get; }
    }

    /// <summary>
    /// Runs work on the UI thread (directly where there is none).
    /// </summary>
    public static class TaskX
    {
        public static Task OnUI(Action action)
        {
            System.Windows.Threading.Dispatcher ui = Application.Current?.Dispatcher;
            if (ui == null || ui.CheckAccess())
            {
                action();
                return Task.CompletedTask;
            }
            return ui.InvokeAsync(action).Task;
        }

        public static Task<T> OnUI<T>(Func<T> func)
        {
            System.Windows.Threading.Dispatcher ui = Application.Current?.Dispatcher;
            if (ui == null || ui.CheckAccess())
                return Task.FromResult(func());
            return ui.InvokeAsync(func).Task;
        }

        public static Task OnUI(Func<Task> func)
        {
            System.Windows.Threading.Dispatcher ui = Application.Current?.Dispatcher;
            if (ui == null || ui.CheckAccess())
                return func();
            return ui.InvokeAsync(func).Task.Unwrap();
        }
    }
}

namespace Calvonia.Modules.Handler
{
    public static class HandlerX
    {
        /// <summary>Raised when a device operation of the preset window has ended (true: done).</summary>
        public static Action<bool> DevExecuteEndEvent;
    }
}
