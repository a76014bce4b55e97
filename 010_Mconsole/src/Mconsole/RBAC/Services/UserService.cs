/*
 * Holds the logged-in user and resolves users and their roles for the rest of the RBAC code. Login
 * hashes the given password with SHA256 and compares it with the stored value. On success it sets
 * the current user and writes the username and first role name to config through ConfigHelper.
 * RefreshCurrentUserRoles and Logout write the same config after changing the user. GetUserRoles
 * turns UserRole links into Role rows, and both PermissionService and the config write use it.
 */
using Calvonia.RBAC.Common.Helpers;
using Mconsole.RBAC.DAL;
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Mconsole.RBAC.Services
{
    /// <summary>
    /// 用户服务实现类
    /// </summary>
    public class UserService : IUserService
    {
        private readonly IUserDAL _userDAL;
        private readonly IUserRoleDAL _userRoleDAL;
        private readonly IRoleDAL _roleDAL;
        private User _currentUser;

        public UserService(IUserDAL userDAL, IUserRoleDAL userRoleDAL, IRoleDAL roleDAL)
        {
            _userDAL = userDAL;
            _userRoleDAL = userRoleDAL;
            _roleDAL = roleDAL;
        }

        /// <summary>
        /// 获取当前登录用户
        /// </summary>
        public User CurrentUser
        {
            // Read-only; set by Login, cleared by Logout.
            get { return _currentUser; }
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        public bool Login(string username, string password)
        {
            // The stored password is the SHA256 hash; an unknown name or wrong password leaves the
            // current user as it was.
            var user = _userDAL.GetByUsername(username);
            // IsActive is not read here: an inactive user still logs in, and PermissionService
            // then returns false for every non-empty code.
            if (user == null || user.Password != HashPassword(password))
                return false;

            _currentUser = user;
            // Called after the field is set, because SaveCurrentUserConfig reads _currentUser.
            SaveCurrentUserConfig();
            return true;
        }

        /// <summary>
        /// 当前用户名及首个角色名写入配置（"CurrentUser"、"UserRole"）
        /// </summary>
        private void SaveCurrentUserConfig()
        {
            ConfigHelper.Set("CurrentUser", _currentUser?.Username);
            // Takes the first role in GetUserRoles' order; a user with no roles, or no user,
            // stores null.
            ConfigHelper.Set("UserRole", _currentUser == null ? null : GetUserRoles(_currentUser.UserId).FirstOrDefault()?.RoleName);
        }

        /// <summary>
        /// 重新读取当前用户及其角色
        /// </summary>
        public void RefreshCurrentUserRoles()
        {
            if (_currentUser == null)
                return;
            // A user deleted since login leaves _currentUser null, which then behaves as logged
            // out. PermissionService's cache is not cleared here.
            _currentUser = _userDAL.GetById(_currentUser.UserId);
            SaveCurrentUserConfig();
        }

        /// <summary>
        /// 用户退出登录
        /// </summary>
        public void Logout()
        {
            // With the field cleared first, SaveCurrentUserConfig writes null for both keys.
            _currentUser = null;
            SaveCurrentUserConfig();
        }

        /// <summary>
        /// 为用户分配角色
        /// </summary>
        public bool AssignRolesToUser(int userId, List<int> roleIds)
        {
            // Replaces the user's roles in one transaction; a null list removes them all.
            return _userRoleDAL.AssignRoles(userId, roleIds);
        }

        /// <summary>
        /// 获取用户角色列表
        /// </summary>
        public IEnumerable<Role> GetUserRoles(int userId)
        {
            var roleIds = _userRoleDAL.GetRoleIdsByUserId(userId);
            // Each id is looked up on its own, and ids whose Role row is gone are dropped, so 3
            // links where one role was deleted give 2 roles.
            return roleIds.Select(id => _roleDAL.GetById(id)).Where(r => r != null).ToList();
        }

        /// <summary>
        /// 根据用户名获取用户
        /// </summary>
        public User GetUserByUsername(string username)
        {
            return _userDAL.GetByUsername(username);
        }

        /// <summary>
        /// 密码SHA256加密
        /// </summary>
        private string HashPassword(string password)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                // The password is UTF-8 encoded before hashing; a null password makes GetBytes
                // throw.
                byte[] hashedBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(password));
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < hashedBytes.Length; i++)
                {
                    // Two lowercase hex digits per byte turn the 32-byte digest into 64
                    // characters. These must match the stored value exactly, case included.
                    builder.Append(hashedBytes[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
