/*
 * A Prism event published through the event aggregator; its payload names the user whose
 * permissions changed.
 */
using Prism.Events;

namespace DevOperate.BLL.Events
{
    /// <summary>
    /// 用户权限变更事件，订阅者按用户名刷新该用户的权限
    /// </summary>
    public class UserPermissionChangedEvent : PubSubEvent<UserPermissionChangedEventArgs>
    {
    }

    public class UserPermissionChangedEventArgs
    {
        public string Username { get; set; }
    }
}
