using Prism.Events;
using System;
using System.Collections.Generic;

namespace Mconsole.Commom.Events
{
    /// <summary>
    /// A device's answer to a frame sent (or its timeout): the link key and the error code, 0 for accepted.
    /// </summary>
    public class DataReceiveModel
    {
        public string key { get; set; }
        public uint Err { get; set; }
        public bool IsTimeout { get; set; }
    }

    /// <summary>
    /// Published for each answer to a frame sent; subscribers take it as (key, error code).
    /// </summary>
    public class DataReceiveEvent : PubSubEvent<DataReceiveModel>
    {
        private readonly Dictionary<Action<string, uint>, Action<DataReceiveModel>> _handlers = new Dictionary<Action<string, uint>, Action<DataReceiveModel>>();

        public SubscriptionToken Subscribe(Action<string, uint> action, ThreadOption threadOption)
        {
            Action<DataReceiveModel> handler = m => action(m.key, m.Err);
            lock (_handlers)
            {
                Unsubscribe(action);
                _handlers[action] = handler;
            }
            return Subscribe(handler, threadOption);
        }

        public void Unsubscribe(Action<string, uint> action)
        {
            lock (_handlers)
            {
                if (_handlers.Remove(action, out Action<DataReceiveModel> handler))
                    Unsubscribe(handler);
            }
        }
    }
}
