/*
 * Prism event with no payload; subscribers get only the fact that it was published.
 */
using Prism.Events;

namespace Mconsole.Modules.Models
{
    public class CloseDialogEvent : PubSubEvent
    {
    }
}
