using System;
using System.Collections.Generic;

namespace Calvonia.RBAC.ViewModels
{
    /// <summary>
    /// 角色权限配置导出模型
    /// </summary>
    public class RolePermissionConfigExport
    {
        /// <summary>
        /// 导出格式版本
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// 导出时间
        /// </summary>
        public DateTime ExportTime { get; set; }

        /// <summary>
        /// 权限状态字典 (权限代码 -> 是否选中)
        /// </summary>
        public Dictionary<string, bool> Permissions { get; set; }
    }
}
