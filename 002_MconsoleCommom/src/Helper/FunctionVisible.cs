using DevOperate;
using System;

namespace Mconsole.Commom.Helper
{
    /// <summary>
    /// 功能权限
    /// </summary>
    public class FunctionVisible
    {
        /// <summary>
        /// 设备是否为虚拟设备(app内离线设备)
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool IsVirtualDevice(DevRelatedInfo info)
        {
            return AppHelper.HexHelper.IsMac(info.ProTreeInfo.Guid);
        }
    }
}
