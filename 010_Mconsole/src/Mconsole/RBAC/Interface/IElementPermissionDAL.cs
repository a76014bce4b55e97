using System.Collections.Generic;
using Mconsole.RBAC.Models;


namespace Mconsole.RBAC.Interface
{
    /// <summary>
    /// 界面元素权限数据访问接口
    /// </summary>
    public interface IElementPermissionDAL
    {
        // 获取所有界面元素权限规则
        List<ElementPermission> GetAll();
        // 根据元素标识获取权限规则
        ElementPermission GetByElementKey(string elementKey);
        // 插入权限规则
        bool Insert(ElementPermission elementPermission);
        // 更新权限规则
        bool Update(ElementPermission elementPermission);
        // 删除权限规则
        bool Delete(string elementKey);
    }
}
