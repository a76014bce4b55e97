// Stand-in for Microsoft.Xaml.Behaviors (not served by the registry): Interaction.Triggers, an
// EventTrigger that runs its actions when its element raises the named event, and an
// InvokeCommandAction that executes its command with its parameter, else with the event argument's
// property named by EventArgsParameterPath.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class TriggerAction : Freezable
    {
        protected internal abstract void Invoke(object parameter);
        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public sealed class TriggerActionCollection : FreezableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }

    [ContentProperty(nameof(Actions))]
    public class EventTrigger : Freezable
    {
        private static readonly DependencyPropertyKey ActionsKey = DependencyProperty.RegisterReadOnly(
            "Actions", typeof(TriggerActionCollection), typeof(EventTrigger), new PropertyMetadata(null));

        public EventTrigger()
        {
            SetValue(ActionsKey, new TriggerActionCollection());
        }

        public string EventName { get; set; }
        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsKey.DependencyProperty);

        internal void Attach(DependencyObject owner)
        {
            // A null EventName attaches nothing and an unknown event is ignored. The library's
            // EventTrigger instead defaults to "Loaded" and throws ArgumentException for an event
            // it can't find.
            EventInfo info = EventName == null ? null : owner.GetType().GetEvent(EventName);
            info?.AddEventHandler(owner, Delegate.CreateDelegate(info.EventHandlerType, this, typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance)));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (TriggerAction action in Actions)
                action.Invoke(e);
        }

        protected override Freezable CreateInstanceCore() => new EventTrigger();
    }

    public sealed class TriggerCollection : FreezableCollection<EventTrigger>
    {
        private DependencyObject _owner;

        public TriggerCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                if (_owner != null && e.NewItems != null)
                    foreach (EventTrigger t in e.NewItems) t.Attach(_owner);
            };
        }

        internal void Attach(DependencyObject owner)
        {
            _owner = owner;
            foreach (var t in this) t.Attach(owner);
        }

        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    public sealed class InvokeCommandAction : TriggerAction
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            nameof(Command), typeof(ICommand), typeof(InvokeCommandAction), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            nameof(CommandParameter), typeof(object), typeof(InvokeCommandAction), new PropertyMetadata(null));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public string EventArgsParameterPath { get; set; }

        protected internal override void Invoke(object parameter)
        {
            // EventArgsParameterPath here names one property only, whereas the library follows a
            // dotted path such as "Source.Name".
            object value = CommandParameter ?? (EventArgsParameterPath == null ? null : parameter?.GetType().GetProperty(EventArgsParameterPath)?.GetValue(parameter));
            if (Command != null && Command.CanExecute(value))
                Command.Execute(value);
        }
    }

    public static partial class Interaction
    {
        public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var collection = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (collection == null)
            {
                collection = new TriggerCollection();
                obj.SetValue(TriggersProperty, collection);
                collection.Attach(obj);
            }
            return collection;
        }
    }
}
