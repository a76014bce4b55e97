using System.Collections.Generic;
using Mconsole.RBAC.Models;


namespace Mconsole.RBAC.Interface
{
    // 权限数据访问接口
    public interface IPermissionDAL
    {
        // 获取所有权限
        List<Permission> GetAllPermissions();

        // 根据权限标识获取权限
        Permission GetByCode(string permissionCode);

        // 插入权限
        bool Insert(Permission permission);

        // 批量插入权限
        bool BatchInsert(List<Permission> permissions);

        // 删除权限
        bool Delete(int permissionId);
    }
}
