using System.Windows;
using Mconsole.RBAC.Models;


namespace Mconsole.RBAC.Interface
{
    // 界面元素权限服务接口：提供权限判断相关的核心功能
    public interface IElementPermissionService
    {
        // 判断界面元素是否应可见
        bool ShouldElementBeVisible(string elementKey);
        // 判断界面元素是否应启用
        bool ShouldElementBeEnabled(string elementKey);
        // 获取界面元素的权限规则
        ElementPermission GetElementPermission(string elementKey);
    }
}
