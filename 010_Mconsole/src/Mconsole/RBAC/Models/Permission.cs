/*
 * Maps a permission row. SQLite assigns PermissionId on insert, and inserting a second row with an
 * existing PermissionCode fails on the unique constraint.
 */
using SQLite;

namespace Mconsole.RBAC.Models
{
    /// <summary>
    /// 权限项
    /// </summary>
    public class Permission
    {
        [PrimaryKey, AutoIncrement]
        public int PermissionId { get; set; }

        [Unique]
        public string PermissionCode { get; set; }

        public string PermissionName { get; set; }

        public string Description { get; set; }

        public string Category { get; set; }

        public string Component { get; set; }

        /// <summary>
        /// 父权限ID，0为顶级
        /// </summary>
        public int ParentPermissionId { get; set; }

        /// <summary>
        /// MENU(1) / BUTTON(2) / API(3) / FILE(4)
        /// </summary>
        public int PermissionType { get; set; }
    }
}
