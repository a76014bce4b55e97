/*
 * Passes a channel selection between windows: listeners attach through SelectChannelEvent, and any
 * caller raises it with SelectChannelInvoke.
 */
using System;

namespace DevOperate
{
    /// <summary>
    /// 设备消息事件，用于在不用窗口间做的消息传送
    /// </summary>
    public class DevMessEventModel
    {
        private event Action<string, Enum_Channel_Type> _selectChannelEvent;
        public event Action<string, Enum_Channel_Type> SelectChannelEvent
        {
            add { _selectChannelEvent += value;}
            remove { _selectChannelEvent -= value;}
        }

        public void SelectChannelInvoke(string Channnel,Enum_Channel_Type type) {
            // With no listeners attached the delegate is null, and the call does nothing.
            _selectChannelEvent?.Invoke(Channnel,type);
        }

    }
}
