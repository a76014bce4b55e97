/*
 * Prism aggregator event with a string payload; the class adds nothing of its own.
 */
using Prism.Events;

namespace Mconsole.Modules.Models.Win
{
    public class AddNetDevEvent: PubSubEvent<string>
    {
    }
}
