// Stand-in for Microsoft.Xaml.Behaviors (not served by the registry): a behaviour attaches to one
// element, and Interaction.Behaviors attaches a collection of them from XAML.
using System;
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior : Freezable
    {
        public DependencyObject AssociatedObjectBase { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (AssociatedObjectBase == dependencyObject) return;
            // Attaching to a second element just replaces the first here. Microsoft.Xaml.Behaviors
            // instead throws InvalidOperationException while the behaviour is attached elsewhere.
            AssociatedObjectBase = dependencyObject;
            OnAttachedCore();
        }

        public void Detach()
        {
            OnDetachingCore();
            AssociatedObjectBase = null;
        }

        internal abstract void OnAttachedCore();
        internal abstract void OnDetachingCore();
        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        /// <summary>
        /// A wrong element type fails here at the cast, whereas the library rejects it when Attach
        /// is called.
        /// </summary>
        protected T AssociatedObject => (T)AssociatedObjectBase;
        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }
        internal override void OnAttachedCore() => OnAttached();
        internal override void OnDetachingCore() => OnDetaching();
    }

    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private DependencyObject _owner;

        public BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                if (_owner == null) return;
                if (e.NewItems != null) foreach (Behavior b in e.NewItems) b.Attach(_owner);
                if (e.OldItems != null) foreach (Behavior b in e.OldItems) b.Detach();
            };
        }

        internal void Attach(DependencyObject owner)
        {
            _owner = owner;
            foreach (var b in this) b.Attach(owner);
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public static partial class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var collection = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (collection == null)
            {
                collection = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, collection);
                collection.Attach(obj);
            }
            return collection;
        }
    }
}
