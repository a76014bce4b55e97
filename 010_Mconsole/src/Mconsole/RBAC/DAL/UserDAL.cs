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
            using (var db = RBACDataBase.Open())
            {
                return db.Table<User>().ToList();
            }
        }

        /// <summary>
        /// 根据用户名获取用户
        /// </summary>
        public User GetByUsername(string username)
        {
            using (var db = RBACDataBase.Open())
            {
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
                return db.Find<User>(userId);
            }
        }

        /// <summary>
        /// 插入用户
        /// </summary>
        public bool Insert(User user)
        {
            try
            {
                using (var db = RBACDataBase.Open())
                {
                    return db.Insert(user) > 0;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// 更新用户
        /// </summary>
        public bool Update(User user)
        {
            using (var db = RBACDataBase.Open())
            {
                return db.Update(user) > 0;
            }
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        public bool Delete(int userId)
        {
            using (var db = RBACDataBase.Open())
            {
                return db.Delete<User>(userId) > 0;
            }
        }
    }
}
