// Stand-in for Prism.Events (Prism 8 is not served by the registry): an event aggregator with typed events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Prism.Events
{
    public enum ThreadOption { PublisherThread, UIThread, BackgroundThread }

    public class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        private readonly Guid _id = Guid.NewGuid();
        public bool Equals(SubscriptionToken other) => other != null && other._id == _id;
        public override bool Equals(object obj) => Equals(obj as SubscriptionToken);
        public override int GetHashCode() => _id.GetHashCode();
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _uiContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType { SynchronizationContext = _uiContext };
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
        internal sealed class Subscription
        {
            public SubscriptionToken Token;
            public Reference Action;
            public ThreadOption Option;
            public Reference Filter;
        }

        /// <summary>
        /// A subscriber's delegate, as Prism's DelegateReference: held by a weak reference to its
        /// target unless the subscriber keeps it alive, so a collected subscriber is no longer called.
        /// </summary>
        internal sealed class Reference
        {
            private readonly Delegate _strong;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Type _type;

            public Reference(Delegate d, bool keepAlive)
            {
                if (keepAlive || d.Target == null) { _strong = d; return; }
                _target = new WeakReference(d.Target);
                _method = d.Method;
                _type = d.GetType();
            }

            /// <summary>The delegate, or null once its target is collected.</summary>
            public Delegate Get()
            {
                if (_strong != null) return _strong;
                object target = _target.Target;
                return target == null ? null : _method.CreateDelegate(_type, target);
            }
        }

        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SynchronizationContext SynchronizationContext { get; set; }

        internal SubscriptionToken Add(Delegate action, ThreadOption option, bool keepSubscriberReferenceAlive, Delegate filter)
        {
            var s = new Subscription
            {
                Token = new SubscriptionToken(), Action = new Reference(action, keepSubscriberReferenceAlive), Option = option,
                Filter = filter == null ? null : new Reference(filter, keepSubscriberReferenceAlive),
            };
            lock (_subscriptions) _subscriptions.Add(s);
            return s.Token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions) _subscriptions.RemoveAll(s => s.Token.Equals(token));
        }

        internal void RemoveAction(Delegate action)
        {
            // Every subscription holding this delegate is removed here; Prism's Unsubscribe
            // removes only the first one it finds.
            lock (_subscriptions) _subscriptions.RemoveAll(s => Equals(s.Action.Get(), action));
        }

        internal void PublishCore(Func<Delegate, bool> filter, Action<Delegate> invoke)
        {
            var current = new List<(Subscription, Delegate, Delegate)>();
            lock (_subscriptions)
            {
                foreach (var s in _subscriptions.ToArray())
                {
                    Delegate action = s.Action.Get(), test = s.Filter?.Get();
                    // A subscriber that was collected is dropped, as Prism prunes it.
                    if (action == null || (s.Filter != null && test == null)) _subscriptions.Remove(s);
                    else current.Add((s, action, test));
                }
            }
            foreach (var (s, action, test) in current)
            {
                if (test != null && !filter(test)) continue;
                switch (s.Option)
                {
                    // Prism's UI-thread subscription always posts to the context, even when
                    // publishing already runs on the UI thread. Its Subscribe also throws
                    // InvalidOperationException when the aggregator captured no context. In both
                    // of those cases the handler here runs at once on the publisher thread.
                    case ThreadOption.UIThread when SynchronizationContext != null && SynchronizationContext.Current != SynchronizationContext:
                        SynchronizationContext.Post(_ => invoke(action), null);
                        break;
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(_ => invoke(action));
                        break;
                    default:
                        invoke(action);
                        break;
                }
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => Subscribe(action, ThreadOption.PublisherThread, false);
        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption) => Subscribe(action, threadOption, false);
        public SubscriptionToken Subscribe(Action action, bool keepSubscriberReferenceAlive) => Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive) => Add(action, threadOption, keepSubscriberReferenceAlive, null);
        public void Unsubscribe(Action subscriber) => RemoveAction(subscriber);
        public void Publish() => PublishCore(_ => true, a => ((Action)a)());
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread, false, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption) => Subscribe(action, threadOption, false, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive) => Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive) => Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter) => Add(action, threadOption, keepSubscriberReferenceAlive, filter);
        public void Unsubscribe(Action<TPayload> subscriber) => RemoveAction(subscriber);

        public void Publish(TPayload payload) =>
            PublishCore(f => ((Predicate<TPayload>)f)(payload), a => ((Action<TPayload>)a)(payload));
    }
}
