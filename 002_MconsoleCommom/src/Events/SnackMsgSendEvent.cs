using Prism.Events;
namespace Mconsole.Commom.Events
{
    /// <summary>
    /// 底部提示条信息发送协议
    /// </summary>
    public class MessageEvent : PubSubEvent<OutPutMessage>
    {
    }

    /// <summary>
    /// Payload for the bottom notice bar; Key selects the notice and Vaule is the number filled
    /// into it.
    /// </summary>
    public class OutPutMessage
    {
        /// <summary>
        ///  代办Key
        /// </summary>
        public string Key { get; set; }


        /// <summary>
        ///  填充的值
        /// </summary>
        public double Vaule { get; set; }
    }

    
}
