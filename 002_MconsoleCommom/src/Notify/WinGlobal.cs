using Prism.Events;
using Prism.Ioc;

namespace Mconsole.Commom.Notify
{
    /// <summary>
    /// A notice by name to every view that listens (e.g. "ParamsChangedEvent" after a restore).
    /// </summary>
    public class NotifyEvent : PubSubEvent<string> { }

    public static class WinGlobal
    {
        public static void PublishNotifyEvent(string name)
        {
            (ContainerLocator.Container?.Resolve(typeof(IEventAggregator)) as IEventAggregator)?.GetEvent<NotifyEvent>().Publish(name);
        }
    }
}
