using Prism.Events;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static Calvonia.Modules.Models.Meeting.MeetingDataBase;

namespace Mconsole.Modules.Events
{
    /// <summary>A device's display pairing changed: its guid and new mode.</summary>
    public class PairModeChangedEvent : PubSubEvent<KeyValuePair<string, PairMode>>
    {
        private static readonly ConditionalWeakTable<object, List<Action<KeyValuePair<string, PairMode>>>> Relays = new ConditionalWeakTable<object, List<Action<KeyValuePair<string, PairMode>>>>();

        /// <summary>
        /// The subscriber's handler, relayed: the relay lives as long as the subscriber does (the
        /// subscription holds it weakly, as it holds a handler of the subscriber's own).
        /// </summary>
        public SubscriptionToken Subscribe(Action<string, PairMode> action)
        {
            Action<KeyValuePair<string, PairMode>> relay = p => action(p.Key, p.Value);
            lock (Relays) Relays.GetOrCreateValue(action.Target ?? Relays).Add(relay);
            return Subscribe(relay);
        }

        public void Publish(string key, PairMode mode) => Publish(new KeyValuePair<string, PairMode>(key, mode));
    }

    /// <summary>A host's port changed: its guid.</summary>
    public class WirelessHostPointChangeEvent : PubSubEvent<string>
    {
    }
}
