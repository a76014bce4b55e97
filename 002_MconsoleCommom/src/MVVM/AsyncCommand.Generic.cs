/*
 * Wraps an asynchronous delegate as a WPF command with a typed parameter. The constructors turn
 * three delegate shapes into one execute function that takes a parameter and a cancellation token,
 * plus an optional predicate. ExecuteAsync sets IsExecuting, which blocks CanExecute and asks the
 * CommandManager to requery bound controls. It then runs the delegate with a fresh token source
 * and reports any exception through the Execution event instead of rethrowing it.
 */
using Mconsole.Commom.Interface;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace  Mconsole.Commom.MVVM
{
    /// <summary>
    /// An async command whose CanExecuteChanged event is raised when the command manager requeries the status
    /// </summary>
    /// <typeparam name="T">(optional) command parameter type</typeparam>
    public class AsyncCommand<T> : IAsyncCommand<T>, INotifyPropertyChanged
    {
        private readonly Func<T, CancellationToken, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        /// <summary>
        /// Replaced at the start of each run, so Cancel only reaches the token handed to the most
        /// recent ExecuteAsync call.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();
        private bool _isExecuting;

        // Events
        public event EventHandler CanExecuteChanged
        {
            // Subscribers are forwarded to the global CommandManager.RequerySuggested, so
            // notifications come from WPF requerying rather than from this instance.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
        /// <summary>
        /// Receives exceptions thrown by the execute delegate; with no subscriber they are dropped.
        /// </summary>
        public event EventHandler<Exception> Execution;

        public AsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute == null ? throw new ArgumentNullException(nameof(execute)) : execute;
            _canExecute = canExecute;
        }

        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
        {
            _execute = (c, ct) => execute();
            _canExecute = canExecute == null ? (Func<T, bool>)null : c => canExecute();
        }

        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = (c, ct) => execute(c);
            _canExecute = canExecute == null ? (Func<T, bool>)null : c => canExecute(c);
        }

        /// <summary>
        /// Execution state of current command
        /// </summary>
        public bool IsExecuting
        {
            get { return _isExecuting; }
            private set
            {
                _isExecuting = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A busy command always refuses; otherwise a missing predicate counts as true, so a
        /// command built without one is enabled whenever idle.
        /// </summary>
        public bool CanExecute(T parameter) => !IsExecuting && (_canExecute?.Invoke(parameter) ?? true);

        public async Task ExecuteAsync(T parameter)
        {
            // Raise can execute changed, so other code can check if this command can execute
            // (e.g. button that triggers this command can be disabled)
            IsExecuting = true;
            try
            {
                _cts = new CancellationTokenSource();
                await _execute(parameter, _cts.Token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown, so awaiting callers see a task that completed
                // normally.
                Execution?.Invoke(this, ex);
            }
            finally
            {
                IsExecuting = false;
            }
        }

        public bool CanExecute(object parameter) => CanExecute((T)parameter);

        public async Task ExecuteAsync(object parameter) => await ExecuteAsync((T)parameter).ConfigureAwait(false);

        bool ICommand.CanExecute(object parameter) => CanExecute((T)parameter);

        void ICommand.Execute(object parameter) => ExecuteAsync((T)parameter);

        public void Cancel() => _cts.Cancel();

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Forces WPF to re-evaluate CanExecute on bound controls, which is how a change of
            // IsExecuting disables and re-enables them.
            CommandManager.InvalidateRequerySuggested();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
