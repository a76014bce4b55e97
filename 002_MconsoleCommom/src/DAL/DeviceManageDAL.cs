/*
 * Holds one method, GetList, whose body is empty, so calling it does nothing.
 */
namespace Mconsole.Commom.DAL
{
    public class DeviceManageDAL
    {
        public void GetList()
        {
        }
    }
}
