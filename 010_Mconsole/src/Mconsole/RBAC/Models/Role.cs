using SQLite;

namespace Mconsole.RBAC.Models
{
    /// <summary>
    /// 角色
    /// </summary>
    public class Role
    {
        [PrimaryKey, AutoIncrement]
        public int RoleId { get; set; }

        [Unique]
        public string RoleName { get; set; }

        /// <summary>
        /// 角色级别
        /// </summary>
        public int RoleLevel { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsActive { get; set; }
    }
}
