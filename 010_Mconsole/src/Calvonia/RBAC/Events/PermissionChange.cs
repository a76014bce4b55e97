/*
 * Plain data for one role permission change; IsAdded false marks a removal.
 */
namespace Calvonia.RBAC.Events
{
    /// <summary>
    /// 一次保存中某角色增加或移除的一个权限
    /// </summary>
    public class PermissionChange
    {
        public bool IsAdded { get; set; }
        public int PermissionId { get; set; }
        public string PermissionName { get; set; }
        public string PermissionCode { get; set; }
        public int RoleId { get; set; }
    }
}
