using System;

namespace Mconsole.Modules.Framework
{
    /// <summary>
    /// Messages between the screens: a tile publishes ConstMessage.MsgViewPop with itself as
    /// Param, the home screen opens the panel it names.
    /// </summary>
    public static class MessageEvents
    {
        public static event Action<MessageEventArgs> MessageEvent;

        public static void EventPublish(MessageEventArgs args)
        {
            MessageEvent?.Invoke(args);
        }
    }

    public class MessageEventArgs : EventArgs
    {
        public string[] Message { get; set; }
        public object Param { get; set; }
    }
}
