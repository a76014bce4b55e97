/*
 * Builds DevRelatedInfo records for devices, starting from a project id, from a discovered
 * device's ProDevInf, or from a bare MAC address. New_Device_For_Virtual and
 * New_Device_For_DevInfo register the new record through DevRelatedBll.AddNew.
 * New_Device_For_DevInfo and New_Device_For_Unknow first look for an existing record, by guid or
 * by MAC, and return it instead of building another. The three builders read the current user from
 * Application.Current cast to IModuleApplication, so that application object must be in place
 * before they run. AutoId picks the next Order number for a set of records.
 */
using DevOperate;
using DevOperate.API;
using Mconsole.BLL;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;

namespace Mconsole.Commom.Helper
{
    public  class DevRelatedHelper
    {
        /// <summary>
        /// 虚拟设备(兼容固定项目)
        /// </summary>
        /// <param name="proid"></param>
        /// <returns></returns>
        public static DevRelatedInfo New_Device_For_Virtual(uint proid)
        {
            // Application.Current must implement IModuleApplication; otherwise the 'as' cast gives
            // null and reading CurrentUserModel throws NullReferenceException.
            var m = (Application.Current as IModuleApplication).CurrentUserModel;
            var d = new DevRelatedInfo();
            d.ProTreeInfo.ProID = proid;
            d.ProTreeInfo.BaseMode = DevCfg.Interface.ProConfig.DefaultMode;
            // The Guid is a freshly generated NID, whereas New_Device_For_Unknow uses the MAC
            // itself as the Guid.
            d.ProTreeInfo.Guid = NIDGenerator.GenerateNID().ToString();
            //当前用户
            d.ProTreeInfo.UserID = m.UID;
            //初始化参数表
            InitParamTable(proid, d.ProTreeInfo.BaseMode);
            // The record is registered only after the parameter table is set up, so an exception
            // there leaves no record behind.
            DevRelatedBll.AddNew(d);
            return d;
        }
        /// <summary>
        ///  初始化参数表
        /// </summary>
        /// <param name="proid"></param>
        public static void InitParamTable(uint proid,uint boseID)
        {
            // The database is a db.db file inside the folder ProModePath gives for this project
            // and mode; the caller passes the record's BaseMode as boseID.
            var z = DevCfg.Interface.ParamPool.ProModePath(proid, boseID) + "\\db.db";
            var dbname = z;
            var connSql = AppHelper.SqlHelper.SqliteHelper.SetConnectionStringBuilder(dbname);
            using (AppHelper.SqlHelper.SqliteHelper helper = new AppHelper.SqlHelper.SqliteHelper(connSql))
            {
                var up = new UpdateTableName_ParamSqlLite();
                up.InitParamDbConnectionString(helper.connectionString);
                // The table is created if absent before InitParamTable fills it, so this order
                // must be kept.
                up.CreateParamTableIfNotExists();
                up.InitParamTable();
            }
        }
        /// <summary>
        /// 这是为了测试,Udp直接获取设备信息偶尔触发报错
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="inf"></param>
        /// <param name="bm"></param>
        /// <returns></returns>
        public static DevRelatedInfo New_Device_For_DevInfo(string guid, ProDevInf inf, BaseMode bm)
        {
            // A record already stored under this guid is returned as it is, so inf and bm are not
            // applied to known devices.
            var d0 = DevRelatedBll.Search(guid);
            if (d0 != null)
            {
                return d0;
            }
            else
            {
                var d = new DevRelatedInfo();
                var proM = (Application.Current as IModuleApplication).CurrentUserModel;
                var tree = d.ProTreeInfo;
                tree.VirualPro = false;
                tree.ProID = inf.ProID;
                tree.BaseMode = bm;
                tree.Frequency = inf.Frequency;
                tree.MainDevState = DevMainState.离线;
                tree.Guid = guid;
                d.DevCollectInfo.SN = inf.SerialNo;
                d.DevCollectInfo.Mac = inf.MacAddress;
                d.DevCollectInfo.MacLite = inf.MacAddress;
                d.DevCollectInfo.Port = inf.Port;
                d.DevCollectInfo.CardType = inf.CardType;
                d.DevCollectInfo.FwVersion = inf.FirmwareVersion;
                // The snapshot holds one DevPartModel keyed by guid, with a NetDev part and a
                // LanDev part, each holding one DeviceModel that starts in the 离线 state.
                var dev = new DevPartModel();
                dev.PartSn = guid;
                var netDev = new NetDev();
                var dev_m = new DeviceModel();
                dev_m.NetPart = true;
                dev_m.State = DevRelatedInfo.TransMainStateC2E(DevMainState.离线);
                // The net entry resolves its IP from the guid and uses the guid as PartSN, whereas
                // the LAN entry below resolves from the MAC address and uses the serial number.
                dev_m.IP = DevMessOperator.GetIpByMac(guid);
                dev_m.Mac = inf.MacAddress;
                dev_m.Version = inf.FirmwareVersion;
                dev_m.PartSN = guid;
                netDev.Net_Devs.Add(dev_m);
                dev.NetDev = netDev;
                var lan = new LanDev();
                dev_m = new DeviceModel();
                dev_m.NetPart = true;
                dev_m.State = DevRelatedInfo.TransMainStateC2E(DevMainState.离线);
                dev_m.IP = DevMessOperator.GetIpByMac(inf.MacAddress);
                dev_m.Mac = inf.MacAddress;
                dev_m.Version = inf.FirmwareVersion;
                dev_m.PartSN = inf.SerialNo;
                lan.Lan_Devs.Add(dev_m);
                dev.LanDev = lan;
                d.DevCollectInfo.Snapshot.Add(guid, dev);
                DevRelatedBll.AddNew(d);
                return d;
            }
        }
        /// <summary>
        /// Looks up the MAC first. In both branches the tuple's bool is false, and the record built
        /// here is not passed to DevRelatedBll.AddNew.
        /// </summary>
        public static Tuple<DevRelatedInfo, bool> New_Device_For_Unknow(string mac)
        {
            var t0 = DevRelatedBll.GetDevRelatedInfoByMac(mac);
            if (t0 != null)
                return new Tuple<DevRelatedInfo, bool>(t0, false);
            else
            {
                var user = (Application.Current as IModuleApplication).CurrentUserModel;
                var uid = user.UID;
                var proid = user.DefaultProjectID;
                var d = new DevRelatedInfo();
                d.ProTreeInfo.VirualPro = false;
                d.ProTreeInfo.ProID = proid;
                d.ProTreeInfo.BaseMode = (uint)Enum_BaseMode.Default;
                // The MAC becomes the Guid, which is the form FunctionVisible.IsVirtualDevice
                // tests for.
                d.ProTreeInfo.Guid = mac;
                d.ProTreeInfo.MainDevState = DevMainState.离线;
                return new Tuple<DevRelatedInfo, bool>(d, false);
            }
        }

        /// <summary>
        /// Returns one more than the highest Order in the dictionary, e.g. orders 1, 4, 2 give 5.
        /// An empty dictionary gives 1.
        /// </summary>
        public static int AutoId(int len,ConcurrentDictionary<string,DevRelatedInfo> dic)
        {
            // DefaultIfEmpty supplies the single 0 only when the dictionary is empty. A dictionary
            // whose only Order is -5 therefore gives -4, not 1.
            var maxOrder = dic.Select(x => x.Value.ProTreeInfo.Order).DefaultIfEmpty().Max();
            return maxOrder + 1;
        }
    }

}
