using Mconsole.RBAC.Behaviors;
using Mconsole.RBAC.DAL;
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;

namespace Mconsole.RBAC.Services
{
    /// <summary>
    /// 元素权限服务实现类
    /// </summary>
    public class ElementPermissionService : IElementPermissionService
    {
        private readonly IElementPermissionDAL _elementPermissionDAL;
        private readonly IPermissionService _permissionService;

        public ElementPermissionService(IElementPermissionDAL elementPermissionDAL, IPermissionService permissionService)
        {
            _elementPermissionDAL = elementPermissionDAL;
            _permissionService = permissionService;
        }

        /// <summary>
        /// 判断元素是否应该可见
        /// </summary>
        public bool ShouldElementBeVisible(string elementKey)
        {
            // An element with no stored rule is visible; one whose rule hides it is visible only
            // to a user holding its permission.
            var rule = GetElementPermission(elementKey);
            return rule == null || rule.ActionOnDenied != PermissionAction.Hide || _permissionService.HasPermission(rule.PermissionCode);
        }

        /// <summary>
        /// 判断元素是否应该启用
        /// </summary>
        public bool ShouldElementBeEnabled(string elementKey)
        {
            // An element with no stored rule is enabled; one with a rule only for a user holding its
            // permission.
            var rule = GetElementPermission(elementKey);
            return rule == null || _permissionService.HasPermission(rule.PermissionCode);
        }

        /// <summary>
        /// 获取元素配置
        /// </summary>
        public ElementPermission GetElementPermission(string elementKey)
        {
            // Returns the stored configuration as is, with no permission check applied.
            return _elementPermissionDAL.GetByElementKey(elementKey);
        }
    }
}
