using System.Collections;
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// One device linkage group. The ArrayList and Dictionary fields start null, so whoever builds
    /// the group must create them before adding entries.
    /// </summary>
    public class DevLinkGroup
    {
        /// <summary>
        /// 工程联动组的指针(对象实例化使用)
        /// </summary>
        public string guid;

        /// <summary>
        /// 联动组组名
        /// </summary>
        public string titleName;

        /// <summary>
        /// 联动硬件使用的单位，例如DBμV/m
        /// </summary>
        public string unit;

        //以下成员对应實際設備聯動的配置選項

        /// <summary>
        /// 主控设备
        /// </summary>
        public string proid;

        /// <summary>
        /// 联动组主设备，最终只有一个
        /// </summary>
        public string mainDev;

        /// <summary>
        /// 主设备的项目Id
        /// </summary>
        public ArrayList devProids;

        /// <summary>
        /// proid对于自己的channels
        /// </summary>
        public Dictionary<string, ArrayList> linkgains;

        /// <summary>
        /// proid对于inchs
        /// </summary>
        public Dictionary<string, ArrayList> inlinkparas;

        /// <summary>
        /// proid对于outchs
        /// </summary>
        public Dictionary<string, ArrayList> outlinkparas;
        /// <summary>
        /// Without an explicit choice a group links in DVM mode; asynMainDev likewise starts false,
        /// which selects the synchronous driver.
        /// </summary>
        public LinkMode linkmode = LinkMode.DVM;

        /// <summary>
        /// true:启用异步驱动，false:启用同步驱动
        /// </summary>
        public bool asynMainDev;
        public bool isNew;
    }
}
