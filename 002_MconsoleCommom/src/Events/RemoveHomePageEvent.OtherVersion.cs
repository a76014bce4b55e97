/*
 * Prism pub-sub event whose subscribers receive an IParameters payload when it is published.
 */
using Prism.Common;
using Prism.Events;

namespace Mconsole.Commom.Events
{
    public class RemoveHomePageEvent : PubSubEvent<IParameters>
    {
    }
}
