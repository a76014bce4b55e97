using DevOperate;
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// 设备列表封装类
    /// </summary>
    public class DeviceListDAL : IDataExecute<DeviceModel>, IDataAccess<DeviceModel>
    {
        private const string Table = "DeviceModel";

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
            return BaseDAL.GetData<DeviceModel>(BaseDAL.DataDBName, Table);
        }

        /// <summary>
        /// The device with the given product id.
        /// </summary>
        public List<DeviceModel> GetData(object obj)
        {
            return GetData().Where(p => p.proId == Convert.ToUInt32(obj)).ToList();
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
            // The row is found by its product id; true when it was written.
            var d = (DeviceModel)obj;
            return BaseDAL.Execute(BaseDAL.DataDBName, "UPDATE DeviceModel SET baseID = ?, devname = ?, enable = ?, company = ?, devtype = ?, netProID = ?, tptext = ?, lbltext = ?, texttype = ?, EnCompQFun = ?, chnParamShared = ?, extension = ?, FirSample = ?, VirtualName = ?, VirtualNameEnable = ?, VirtualEnable = ?, EnableHome = ?, DataVersion = ? WHERE proId = ?",
                d.baseID, d.devname, d.enable, d.company, d.devtype, d.netProID, d.tptext, d.lbltext, d.texttype, d.EnCompQFun, d.chnParamShared, d.extension, d.FirSample, d.VirtualName, d.VirtualNameEnable, d.VirtualEnable, d.EnableHome, d.DataVersion, d.proId);
        }
    }
}
