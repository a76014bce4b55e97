/*
 * Menu access through IDataAccess, plus GetDataAll and the child-menu lookup GetList; all five
 * methods return null, so callers get null whatever data list, id or dialog parameters they pass.
 */
using System.Collections.Generic;
using Prism.Services.Dialogs;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
namespace Mconsole.Commom.DAL
{
    public class SysMenuManageDAL: IDataAccess<SysMenuManage>
    {
        public List<SysMenuManage> GetDataAll()
        {
            return null;
        }

        public List<SysMenuManage> GetData()
        {
            return null;
        }
        /// <summary>
        /// 获取子菜单
        /// </summary>
        public List<SysMenuManage> GetList(List<SysMenuManage> data,string id)
        {
            // The given list and id are not read here; null comes back even when data is empty or
            // null.
            return null;
        }

        public List<SysMenuManage> GetData(object obj)
        {
            return null;
        }

        public List<SysMenuManage> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
