/*
 * Links a role to a permission. RoleId is indexed for lookups by role, and a new link allows
 * access unless AllowAccess is set to false.
 */
using SQLite;

namespace Mconsole.RBAC.Models
{
    /// <summary>
    /// 角色权限关联
    /// </summary>
    public class RolePermission
    {
        [PrimaryKey, AutoIncrement]
        public int RolePermissionId { get; set; }

        [Indexed]
        public int RoleId { get; set; }

        public int PermissionId { get; set; }

        /// <summary>
        /// 是否允许访问
        /// </summary>
        public bool AllowAccess { get; set; } = true;
    }
}
