using Prism.Events;

namespace Mconsole.Modules.Models.Events
{
    /// <summary>
    /// 恢复标题栏初始状态
    /// </summary>
    public class ResetButtonEvent : PubSubEvent { }
}
