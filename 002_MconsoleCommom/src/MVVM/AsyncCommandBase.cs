/*
 * Abstract command base in which subclasses supply CanExecute and ExecuteAsync. Execute awaits
 * ExecuteAsync inside an async void method, and RaiseCanExecuteChanged triggers a global
 * CommandManager requery that reaches the subscribers of CanExecuteChanged.
 */
using Mconsole.Commom.Interface;

using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace  Mconsole.Commom.MVVM
{
    public abstract class AsyncCommandBase : IAsyncCommand
    {
        public abstract bool CanExecute(object parameter);
        public abstract Task ExecuteAsync(object parameter);
        public async void Execute(object parameter) => await ExecuteAsync(parameter).ConfigureAwait(false);
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
        protected void RaiseCanExecuteChanged() => CommandManager.InvalidateRequerySuggested();
    }
}
