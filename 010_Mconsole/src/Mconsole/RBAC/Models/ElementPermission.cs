/*
 * ElementKey is the primary key, so each element has at most one rule, which
 * ElementPermissionDAL.GetByElementKey fetches.
 */
using Mconsole.RBAC.Behaviors;
using SQLite;

namespace Mconsole.RBAC.Models
{
    /// <summary>
    /// 界面元素权限规则：元素所需的权限代码，以及无权限时隐藏还是禁用
    /// </summary>
    public class ElementPermission
    {
        [PrimaryKey]
        public string ElementKey { get; set; }

        public string PermissionCode { get; set; }

        public PermissionAction ActionOnDenied { get; set; }
    }
}
