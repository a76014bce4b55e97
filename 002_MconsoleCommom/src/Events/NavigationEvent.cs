/*
 * Prism pub-sub event whose payload is an IParameters collection.
 */
using Prism.Common;
using Prism.Events;

namespace Mconsole.Commom.Events
{
    public class NavigationEvent : PubSubEvent<IParameters>
    {

    }
}
