using System.Collections.Generic;
using System.Windows;
using Mconsole.RBAC.Models;


namespace Mconsole.RBAC.Interface
{
    // 用户服务接口
    public interface IUserService
    {
        // 用户登录
        bool Login(string username, string password);

        // 用户登出
        void Logout();

        // 获取当前登录用户
        User CurrentUser { get; }

        // 为用户分配角色
        bool AssignRolesToUser(int userId, List<int> roleIds);

        // 获取用户的角色
        IEnumerable<Role> GetUserRoles(int userId);

        // 根据用户名获取用户
        User GetUserByUsername(string username);

        // 重新读取当前用户及其角色
        void RefreshCurrentUserRoles();
    }
}
