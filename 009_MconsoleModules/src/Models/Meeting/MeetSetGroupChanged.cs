/*
 * Prism event published and subscribed through the event aggregator with a string payload.
 */
using Prism.Events;

namespace Mconsole.Modules.Models.Meeting
{
    public class MeetSetGroupChanged: PubSubEvent<string>
    {
    }
}
