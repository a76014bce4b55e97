using System.Collections.Generic;
using System.Linq;
using Prism.Services.Dialogs;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Navigation menus (table SysMenuManage): GetDataAll gives the rows as stored, GetData the
    /// tree of top menus (no parent) with their sub menus, GetList the sub menus of one menu.
    /// </summary>
    public class SysMenuManageDAL: IDataAccess<SysMenuManage>
    {
        public List<SysMenuManage> GetDataAll()
        {
            return BaseDAL.GetData<SysMenuManage>(BaseDAL.DataDBName, "SysMenuManage");
        }

        public List<SysMenuManage> GetData()
        {
            return GetList(GetDataAll(), null);
        }
        /// <summary>
        /// 获取子菜单
        /// </summary>
        public List<SysMenuManage> GetList(List<SysMenuManage> data,string id)
        {
            var list = data.Where(p => string.IsNullOrEmpty(id) ? string.IsNullOrEmpty(p.parent_id) || p.parent_id == "0" : p.parent_id == id)
                .OrderBy(p => int.TryParse(p.index, out int i) ? i : int.MaxValue).ToList();
            foreach (var item in list)
                item.SubMenus = GetList(data, item.id);
            return list;
        }

        /// <summary>
        /// The sub menu tree of the menu whose id is given.
        /// </summary>
        public List<SysMenuManage> GetData(object obj)
        {
            return GetList(GetDataAll(), obj?.ToString());
        }

        public List<SysMenuManage> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
