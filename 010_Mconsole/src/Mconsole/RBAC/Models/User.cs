using SQLite;

namespace Mconsole.RBAC.Models
{
    /// <summary>
    /// 用户
    /// </summary>
    public class User
    {
        [PrimaryKey, AutoIncrement]
        public int UserId { get; set; }

        /// <summary>
        /// 登录名
        /// </summary>
        [Unique]
        public string Username { get; set; }

        /// <summary>
        /// 密码（SHA256）
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsActive { get; set; }
    }
}
