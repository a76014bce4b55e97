/*
 * A Prism event carrying a device key and an unlock answer as a tuple. Its two-argument Subscribe,
 * Unsubscribe and Publish overloads hide the tuple from callers.
 */
using DevOperate;
using Prism.Events;
using System;
using System.Collections.Concurrent;

namespace Mconsole.Modules
{
    /// <summary>
    /// A device answered an unlock request: its link key and the answer.
    /// </summary>
    public class DataReceive_UnLockAckEvents : PubSubEvent<Tuple<string, DeviceLock_UnlockAck>>
    {
        /// <summary>
        /// Maps each caller's delegate to the token of its tuple wrapper, so Unsubscribe can find
        /// the token from the same delegate.
        /// </summary>
        private readonly ConcurrentDictionary<Action<string, DeviceLock_UnlockAck>, SubscriptionToken> _tokens = new ConcurrentDictionary<Action<string, DeviceLock_UnlockAck>, SubscriptionToken>();

        public void Subscribe(Action<string, DeviceLock_UnlockAck> action)
        {
            _tokens[action] = Subscribe(t => action(t.Item1, t.Item2));
        }

        public void Unsubscribe(Action<string, DeviceLock_UnlockAck> action)
        {
            // A delegate that was never subscribed finds no token, and nothing happens.
            if (_tokens.TryRemove(action, out SubscriptionToken token))
                Unsubscribe(token);
        }

        public void Publish(string key, DeviceLock_UnlockAck ack) => Publish(Tuple.Create(key, ack));
    }
}
