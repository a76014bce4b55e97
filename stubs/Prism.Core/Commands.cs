// Stand-in for Prism.Commands (Prism 8 is not served by the registry): delegate commands.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        public event EventHandler CanExecuteChanged;

        /// <summary>Whether the command is active (IActiveAware).</summary>
        public bool IsActive { get; set; }

        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler == null) return;
            if (_context != null && _context != SynchronizationContext.Current)
                _context.Post(_ => handler(this, EventArgs.Empty), null);
            else
                handler(this, EventArgs.Empty);
        }

        protected abstract void Execute(object parameter);
        protected abstract bool CanExecute(object parameter);

        void ICommand.Execute(object parameter) => Execute(parameter);
        bool ICommand.CanExecute(object parameter) => CanExecute(parameter);

        protected void ObservesPropertyInternal<T>(Expression<Func<T>> propertyExpression)
        {
            // Prism throws ArgumentException when the same property is observed twice, and it
            // follows a nested path to its end. Here a repeated call adds another handler, and a
            // nested path raises on any change of the root object.
            if (propertyExpression.Body is MemberExpression member && member.Expression is ConstantExpression owner
                && owner.Value is INotifyPropertyChanged source)
            {
                string name = member.Member.Name;
                source.PropertyChanged += (s, e) => { if (e.PropertyName == name || string.IsNullOrEmpty(e.PropertyName)) RaiseCanExecuteChanged(); };
            }
            else if (propertyExpression.Body is MemberExpression nested && nested.Expression is MemberExpression)
            {
                // Nested paths: observe the root object only.
                var root = nested.Expression as MemberExpression;
                if (root.Expression is ConstantExpression c && c.Value is INotifyPropertyChanged rootSource)
                    rootSource.PropertyChanged += (s, e) => RaiseCanExecuteChanged();
            }
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _execute;
        private Func<bool> _canExecute;

        public DelegateCommand(Action executeMethod) : this(executeMethod, () => true) { }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecute = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute() => _execute();
        public bool CanExecute() => _canExecute();
        protected override void Execute(object parameter) => Execute();
        protected override bool CanExecute(object parameter) => CanExecute();

        public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            ObservesPropertyInternal(propertyExpression);
            return this;
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _execute;
        private Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, _ => true) { }

        /// <summary>
        /// Prism's DelegateCommand&lt;T&gt; throws InvalidCastException when T is a value type that
        /// is not nullable. This constructor has no such check and accepts any T.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecute = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute(T parameter) => _execute(parameter);
        public bool CanExecute(T parameter) => _canExecute(parameter);
        // As Prism's: the parameter is cast, not converted.
        protected override void Execute(object parameter) => Execute((T)parameter);
        protected override bool CanExecute(object parameter) => CanExecute((T)parameter);

        public DelegateCommand<T> ObservesProperty<TP>(Expression<Func<TP>> propertyExpression)
        {
            ObservesPropertyInternal(propertyExpression);
            return this;
        }
    }
}
