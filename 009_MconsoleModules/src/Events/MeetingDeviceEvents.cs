using Prism.Events;
using System;
using System.Collections.Generic;
using static Calvonia.Modules.Models.Meeting.MeetingDataBase;

namespace Mconsole.Modules.Events
{
    /// <summary>A device's display pairing changed: its guid and new mode.</summary>
    public class PairModeChangedEvent : PubSubEvent<KeyValuePair<string, PairMode>>
    {
        public SubscriptionToken Subscribe(Action<string, PairMode> action) => Subscribe(p => action(p.Key, p.Value));

        public void Publish(string key, PairMode mode) => Publish(new KeyValuePair<string, PairMode>(key, mode));
    }

    /// <summary>A host's port changed: its guid.</summary>
    public class WirelessHostPointChangeEvent : PubSubEvent<string>
    {
    }
}
