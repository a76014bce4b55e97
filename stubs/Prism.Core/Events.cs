// Stand-in for Prism.Events (Prism 8 is not served by the registry): an event aggregator with typed events.
using System;
using System.Collections.Generic;
using System.Linq;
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
            public Delegate Action;
            public ThreadOption Option;
            public Delegate Filter;
        }

        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SynchronizationContext SynchronizationContext { get; set; }

        internal SubscriptionToken Add(Delegate action, ThreadOption option, Delegate filter)
        {
            var s = new Subscription { Token = new SubscriptionToken(), Action = action, Option = option, Filter = filter };
            lock (_subscriptions) _subscriptions.Add(s);
            return s.Token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions) _subscriptions.RemoveAll(s => s.Token.Equals(token));
        }

        internal void RemoveAction(Delegate action)
        {
            lock (_subscriptions) _subscriptions.RemoveAll(s => Equals(s.Action, action));
        }

        public bool Contains(SubscriptionToken token)
        {
            lock (_subscriptions) return _subscriptions.Any(s => s.Token.Equals(token));
        }

        internal bool ContainsAction(Delegate action)
        {
            lock (_subscriptions) return _subscriptions.Any(s => Equals(s.Action, action));
        }

        internal void PublishCore(Func<Delegate, bool> filter, Action<Delegate> invoke)
        {
            Subscription[] current;
            lock (_subscriptions) current = _subscriptions.ToArray();
            foreach (var s in current)
            {
                if (s.Filter != null && !filter(s.Filter)) continue;
                var action = s.Action;
                switch (s.Option)
                {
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
        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive) => Add(action, threadOption, null);
        public void Unsubscribe(Action subscriber) => RemoveAction(subscriber);
        public bool Contains(Action subscriber) => ContainsAction(subscriber);
        public void Publish() => PublishCore(_ => true, a => ((Action)a)());
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread, false, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption) => Subscribe(action, threadOption, false, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive) => Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive) => Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter) => Add(action, threadOption, filter);
        public void Unsubscribe(Action<TPayload> subscriber) => RemoveAction(subscriber);
        public bool Contains(Action<TPayload> subscriber) => ContainsAction(subscriber);

        public void Publish(TPayload payload) =>
            PublishCore(f => ((Predicate<TPayload>)f)(payload), a => ((Action<TPayload>)a)(payload));
    }
}
