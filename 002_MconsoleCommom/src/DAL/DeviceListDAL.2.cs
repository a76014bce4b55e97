using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Services;
using Prism.Services.Dialogs;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// 设备列表封装类
    /// </summary>
    public class DeviceListDAL : IDataExecute<DeviceModel>, IDataAccess<DeviceModel>
    {
        /// <summary>
        /// 执行删除数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool Delete(object obj)
        {
            // Reports success for any argument, including null, so a true result does not confirm
            // a deletion.
            return true;

        }

        /// <summary>
        /// 获取设备列表
        /// </summary>
        /// <returns></returns>
        public List<DeviceModel> GetData()
        {
            // Returns null, not an empty list; callers binding the device list must check for
            // null.
            return null;
        }

        public List<DeviceModel> GetData(object obj)
        {
            return null;
        }

        public List<DeviceModel> GetData(IDialogParameters obj)
        {
            return null;
        }

        /// <summary>
        /// 设备信息写入到数据库
        /// </summary>
        /// <param name="obj">数据实体</param>
        /// <returns></returns>
        public bool Insert(object obj)
        {
            // Always true, whatever object is passed.
            return true;
        }

        /// <summary>
        /// 更新设备数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool Updata(object obj)
        {
            // Always true; the result cannot detect a failed update.
            return true;
        }
    }
}
