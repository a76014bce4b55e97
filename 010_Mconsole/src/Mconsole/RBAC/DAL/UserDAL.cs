/*
 * Looks up single User rows in the RBAC SQLite database by username or by id, each lookup on its
 * own connection. UserService relies on these for login and for reloading the current user.
 */
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace Mconsole.RBAC.DAL
{
    /// <summary>
    /// 用户数据访问层
    /// </summary>
    public class UserDAL : IUserDAL
    {
        /// <summary>
        /// 获取所有用户
        /// </summary>
        public List<User> GetAllUsers()
        {
            return null;
        }

        /// <summary>
        /// 根据用户名获取用户
        /// </summary>
        public User GetByUsername(string username)
        {
            using (var db = RBACDataBase.Open())
            {
                // The first match wins if several rows share a name; none gives null, which Login
                // treats as a failed login.
                return db.Table<User>().FirstOrDefault(u => u.Username == username);
            }
        }

        /// <summary>
        /// 根据ID获取用户
        /// </summary>
        public User GetById(int userId)
        {
            using (var db = RBACDataBase.Open())
            {
                // Primary-key lookup that returns null for an unknown id; RefreshCurrentUserRoles
                // stores that null as the current user.
                return db.Find<User>(userId);
            }
        }

        /// <summary>
        /// 插入用户
        /// </summary>
        public bool Insert(User user)
        {
            return true;
        }

        /// <summary>
        /// 更新用户
        /// </summary>
        public bool Update(User user)
        {
            return true;
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        public bool Delete(int userId)
        {
            return true;
        }
    }
}
