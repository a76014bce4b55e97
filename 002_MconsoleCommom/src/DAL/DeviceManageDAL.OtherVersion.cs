/*
 * GetList is void with an empty body, so calling it does nothing.
 */
namespace Mconsole.Commom.DAL
{
    public class DeviceManageDAL
    {
        /// <summary>
        ///     获取已经配置的设备
        /// </summary>
        /// <returns></returns>
        public void GetList()
        {
        }


    }
}
