/*
 * Links a user to a role, with UserId indexed for lookups by user.
 */
using SQLite;

namespace Mconsole.RBAC.Models
{
    /// <summary>
    /// 用户角色关联
    /// </summary>
    public class UserRole
    {
        [PrimaryKey, AutoIncrement]
        public int UserRoleId { get; set; }

        [Indexed]
        public int UserId { get; set; }

        public int RoleId { get; set; }
    }
}
