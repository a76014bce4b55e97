using DevOperate;
using PeltaNix;
using PeltaNix.Model;

namespace Mconsole.Commom.Communication
{
    public class DevConnManage
    {
        private static ConnManage _manage;

        /// <summary>
        /// 控制台唯一的设备链路（PeltaNix ConnManage）：发送队列按设备 guid 分开，收到的数据交给 DataReceive.MReceiveData
        /// </summary>
        public static ConnManage Manage
        {
            get
            {
                if (_manage == null)
                {
                    _manage = new ConnManage();
                    _manage.StartThread();
                    _manage.AddDataReceiveProEvent(DataReceive.MReceiveData);
                }
                return _manage;
            }
        }

         public static void CloseConnect( DevRelatedInfo devRelatedInfo,DevMess devMess)
        {
            CloseConnect(devRelatedInfo);
        }
        public static void CloseConnect( DevRelatedInfo devRelatedInfo)
        {
            CloseConnect(devRelatedInfo.guid);
        }
        public static void CloseConnect(string key)
        {
            Manage.RemoveConn(key);
        }
        public static bool OpenConnect(Enum_ConnectType tppe,DevRelatedInfo devInfo) 
        {
            ConnHelper conn = new ConnHelper(devInfo.guid, Manage.GetReceivedFramObj());
            ConnType connType;
            switch (tppe)
            {
                case Enum_ConnectType.Serial:
                case Enum_ConnectType.Uart:
                    connType = ConnType.SerialPort;
                    conn._budeRate = devInfo.netDev?.BaudRate ?? 0;
                    break;
                case Enum_ConnectType.USB:
                case Enum_ConnectType.usb:
                    connType = ConnType.USB;
                    break;
                case Enum_ConnectType.TCP:
                    connType = ConnType.TCP;
                    break;
                default:
                    connType = ConnType.UDP;
                    conn._locationIP = devInfo.netDev?.LoactionIP;
                    conn._locationPort = devInfo.netDev?.LoactionPort ?? 0;
                    break;
            }
            conn._IP = devInfo.ip ?? devInfo.netDev?.IP;
            if (devInfo.netDev != null && devInfo.netDev.RemotePort > 0)
                conn._netPort = devInfo.netDev.RemotePort;
            if (!conn.OpenConn(connType))
                return false;
            Manage.SendFrameListAdd(devInfo.guid, conn);
            return true;
        }
        public static bool OpenConnect(DevRelatedInfo devInfo)
        {
            return OpenConnect(devInfo.portType, devInfo);
        }
    }
}
