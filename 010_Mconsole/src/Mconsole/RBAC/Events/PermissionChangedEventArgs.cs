/*
 * Carries the username whose permissions changed; it is set by the constructor and can be changed
 * afterwards.
 */
namespace Mconsole.RBAC.Events
{
    /// <summary>
    /// 权限变更事件参数
    /// </summary>
    public class PermissionChangedEventArgs
    {
        public string Username { get; set; }

        public PermissionChangedEventArgs(string username)
        {
            Username = username;
        }
    }
}
