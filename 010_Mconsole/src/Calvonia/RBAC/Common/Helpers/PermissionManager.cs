/*
 * Keeps, for each UI element, the comma-separated roles allowed to use it, stored through
 * ConfigHelper. Every call reads the stored text afresh, so nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvonia.RBAC.Common.Helpers
{
    /// <summary>
    /// 界面元素权限：每个元素（类型+名称）允许的角色列表，存于配置键 "Permission:{类型}:{名称}"，值为逗号分隔的角色名
    /// </summary>
    public class PermissionManager
    {
        public static PermissionManager Instance { get; } = new PermissionManager();

        private static string Key(string elementType, string elementName) => $"Permission:{elementType}:{elementName}";

        /// <summary>
        /// Null or empty text gives an empty list, and "Admin , Root" gives Admin and Root.
        /// </summary>
        private static List<string> Roles(string value) =>
            (value ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim()).ToList();

        /// <summary>
        /// 设置角色对界面元素的权限
        /// </summary>
        public void SetElementPermission(string elementType, string elementName, string role, bool allowed)
        {
            var roles = Roles(ConfigHelper.Get(Key(elementType, elementName)));
            // Removing first keeps a role from appearing twice, so granting Admin on "Admin,Root"
            // stores "Root,Admin". Revoking the last role stores empty text rather than deleting
            // the row.
            roles.Remove(role);
            if (allowed)
            {
                roles.Add(role);
            }
            ConfigHelper.Set(Key(elementType, elementName), string.Join(",", roles));
        }

        /// <summary>
        /// 角色是否可使用界面元素
        /// </summary>
        public bool HasPermission(string elementType, string elementName, string role)
        {
            // The match is exact and case-sensitive, so "admin" doesn't match "Admin".
            return Roles(ConfigHelper.Get(Key(elementType, elementName))).Contains(role);
        }
    }
}
