using System.Collections.Generic;
using Mconsole.RBAC.Models;

namespace Mconsole.RBAC.Interface
{
    // 用户数据访问接口
    public interface IUserDAL
    {
        // 获取所有用户
        List<User> GetAllUsers();

        // 根据用户名获取用户
        User GetByUsername(string username);

        // 根据用户ID获取用户
        User GetById(int userId);

        // 插入用户
        bool Insert(User user);

        // 更新用户
        bool Update(User user);

        // 删除用户
        bool Delete(int userId);
    }
}
