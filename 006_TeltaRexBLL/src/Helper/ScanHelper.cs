using DevOperate;
using PeltaNix;
using PeltaNix.Helper;
using PeltaNix.Model;
using System;
using System.Linq;

namespace TeltaRex.Helper
{
    /// <summary>
    /// Finds devices on the link the settings name: opens a connection (serial port, USB, or TCP/UDP
    /// to the set IP, or to each module the network search finds when AutoIP is on), adds it to
    /// Global.DevConn and sends it the broadcast frame; each device's answer reaches
    /// Global.ReceiveBLL as a Broadcast_Event.
    /// </summary>
    public class ScanHelper
    {
        public static ScanHelper Info { get; } = new ScanHelper();

        private ScanNetDevice _netScan;

        public void ViodScan()
        {
            SysParam param = Global.SysParam;
            switch (param.connType)
            {
                case ConnType.SerialPort:
                    ConnHelper serial = new ConnHelper(Guid.NewGuid().ToString(), Global.DevConn.ReceivedFrameList);
                    serial._portName = param.SerialPortName;
                    serial._budeRate = param.SerialPorteBaudRate;
                    Open(Global.DevConn, serial, ConnType.SerialPort);
                    break;
                case ConnType.USB:
                    Open(Global.DevConn, new ConnHelper(Guid.NewGuid().ToString(), Global.DevConn.ReceivedFrameList), ConnType.USB);
                    break;
                case ConnType.TCP:
                case ConnType.UDP:
                    if (param.AutoIP)
                    {
                        if (_netScan == null)
                        {
                            _netScan = new ScanNetDevice();
                            _netScan.GetNetDeviceParaEvents += dev => Connect(dev, Global.SysParam.connType);
                        }
                        _netScan.Scan(param.connType);
                    }
                    else
                    {
                        Connect(new NetDev { IP = param.IP, PortNo = param.PortNo, LoactionIP = param.UDPLastIP }, param.connType);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Connects to a network device unless a connection to its address is already open.
        /// </summary>
        private void Connect(NetDev dev, ConnType type)
        {
            if (Global.Info.SysBaseInfo.DevNetList.Values.Any(p => p.IP == dev.IP && p.PortNo == dev.PortNo))
            {
                return;
            }
            ConnHelper conn = new ConnHelper(Guid.NewGuid().ToString(), Global.DevConn.ReceivedFrameList);
            conn._IP = dev.IP;
            conn._netPort = (int)dev.PortNo;
            conn._locationIP = dev.LoactionIP;
            if (Open(Global.DevConn, conn, type))
            {
                Global.Info.SysBaseInfo.DevNetListAdd(conn._key, dev);
            }
        }

        /// <summary>
        /// Opens the link, queues it on the connection manager and sends it the broadcast frame (the
        /// device menu's links open here too); false when the link does not open.
        /// </summary>
        public static bool Open(ConnManage manage, ConnHelper conn, ConnType type)
        {
            if (!conn.OpenConn(type))
            {
                return false;
            }
            manage.SendFrameListAdd(conn._key, conn);
            manage.SendFrameAdd(conn._key, DataAnalysis.Broadcast());
            return true;
        }
    }
}
