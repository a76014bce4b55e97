using Mconsole.RBAC.Events;
using Prism.Events;

namespace Calvonia.RBAC.Events
{
    /// <summary>
    /// 权限变更事件
    /// 用于通知权限相关变更
    /// </summary>
    public class PermissionChangedEvent : PubSubEvent<PermissionChangedEventArgs>
    {
    }
}
