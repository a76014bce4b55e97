/*
 * Prism event that publishes an OutPutMessage, which pairs a string Key with a double value.
 */
using Prism.Events;

namespace Mconsole.Commom.Events
{
    public class MessageEvent:PubSubEvent<OutPutMessage>
    {
    }
    public class OutPutMessage
    {
        public string Key { get; set; }
        public double Vaule { get; set; }
    }
}
