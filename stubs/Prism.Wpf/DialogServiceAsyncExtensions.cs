// Prism stand-in (Prism is not served here): awaitable forms of ShowDialog that the screens call.
using System;
using System.Threading.Tasks;

namespace Prism.Services.Dialogs
{
    public static class DialogServiceAsyncExtensions
    {
        /// <summary>
        /// Shows the dialog; the task ends with the button it was closed with.
        /// </summary>
        public static Task<ButtonResult?> ShowDialogAsync(this IDialogService dialogService, string name, IDialogParameters parameters)
        {
            TaskCompletionSource<ButtonResult?> done = new TaskCompletionSource<ButtonResult?>();
            dialogService.ShowDialog(name, parameters, r => done.TrySetResult(r?.Result));
            return done.Task;
        }

        /// <summary>
        /// Shows the dialog; the callback gets its result, and the task ends after it.
        /// </summary>
        public static Task ShowDialogAsync(this IDialogService dialogService, string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();
            dialogService.ShowDialog(name, parameters, r =>
            {
                try { callback?.Invoke(r); }
                finally { done.TrySetResult(true); }
            });
            return done.Task;
        }
    }
}
