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
            // Every element key is reported visible, regardless of its stored configuration or the
            // user's permissions.
            return true;
        }

        /// <summary>
        /// 判断元素是否应该启用
        /// </summary>
        public bool ShouldElementBeEnabled(string elementKey)
        {
            // Every element key is reported enabled, regardless of its stored configuration or the
            // user's permissions.
            return true;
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
