/*
 * Groups static entry points for opening and closing device connections. The overloads address a
 * connection by DevRelatedInfo, by DevRelatedInfo with DevMess, or by a string key, and open it
 * with or without an explicit Enum_ConnectType.
 */
using DevOperate;

namespace Mconsole.Commom.Communication
{
    public class DevConnManage
    {
         public static void CloseConnect( DevRelatedInfo devRelatedInfo,DevMess devMess)
        {

        }
        public static void CloseConnect( DevRelatedInfo devRelatedInfo)
        {

        }
        public static void CloseConnect(string key)
        {

        }
        public static bool OpenConnect(Enum_ConnectType tppe,DevRelatedInfo devInfo) 
        {
            return true;
        }
        public static bool OpenConnect(DevRelatedInfo devInfo)
        {
            return true;
        }
    }
}
