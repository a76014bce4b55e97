// Stand-in for the Prism.Services.Dialogs contracts (Prism 8 is not served by the registry).
using System;
using Prism.Common;

namespace Prism.Services.Dialogs
{
    public enum ButtonResult { None = 0, OK = 1, Cancel = 2, Abort = 3, Retry = 4, Ignore = 5, Yes = 6, No = 7 }

    public interface IDialogParameters : IParameters { }

    public class DialogParameters : ParametersBase, IDialogParameters
    {
        public DialogParameters() { }
        public DialogParameters(string query) : base(query) { }
    }

    public interface IDialogResult
    {
        IDialogParameters Parameters { get; }
        ButtonResult Result { get; }
    }

    public class DialogResult : IDialogResult
    {
        public DialogResult() : this(ButtonResult.None) { }
        public DialogResult(ButtonResult result) : this(result, new DialogParameters()) { }
        public DialogResult(ButtonResult result, IDialogParameters parameters)
        {
            Result = result;
            // A null parameters argument becomes an empty set here, whereas Prism's DialogResult
            // stores the null as given.
            Parameters = parameters ?? new DialogParameters();
        }

        public IDialogParameters Parameters { get; private set; }
        public ButtonResult Result { get; private set; }
    }

    public interface IDialogAware
    {
        string Title { get; }
        event Action<IDialogResult> RequestClose;
        bool CanCloseDialog();
        void OnDialogClosed();
        void OnDialogOpened(IDialogParameters parameters);
    }

    public interface IDialogService
    {
        void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback);
        void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName);
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName);
    }
}
