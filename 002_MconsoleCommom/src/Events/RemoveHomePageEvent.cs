/*
 * Prism pub-sub event whose payload is an IParameters collection.
 */
using Prism.Events;
using Prism.Common;

namespace Mconsole.Commom.Events
{
    public class RemoveHomePageEvent : PubSubEvent<IParameters>
    {
    } 
}
