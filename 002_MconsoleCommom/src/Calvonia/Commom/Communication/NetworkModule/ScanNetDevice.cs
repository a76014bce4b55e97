/*
 * Holds state for broadcasting to network modules over UDP: broadcast models, UDP helpers keyed by
 * string, a connect type and a timer. It also has static helpers that check whether a host answers
 * ping. The timer's elapsed handler only sets _isCloseRecevi, which marks the receive window as
 * closed.
 */
using DevOperate;
using Calvonia.Commom.Communication.ToolsConn;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Timers;

namespace Calvonia.Commom.Communication.NetworkModule
{
    public class ScanNetDevice : IDisposable
    {
        public List<NetBroadcastModel> NetBroadcasCfgList;

        public UDPHelper _UDP;

        public ConcurrentDictionary<string, UDPHelper> _UDPList;

        private bool _isCloseRecevi;

        private Enum_ConnectType _connType;

        private Timer timer;

        public event Action<NetDev> GetNetDeviceParaEvents;

        public ScanNetDevice()
        {
            
        }

        private void CreateData()
        {
            
        }

        public void CreateNetConfigList(List<BroadcastPortCofig> ports)
        {
          
        }

        public void Scan(Enum_ConnectType type)
        {

        }

        private void Tiemr_event(object sender, ElapsedEventArgs e)
        {
            this._isCloseRecevi = true;
        }

        private void CH9121_Recevi(byte[] data, IPEndPoint IPandPoint, NetBroadcastModel NetModel)
        {

        }

        public void Dispose()
        {
           
        }

        /// <summary>
        /// Sends one echo request with Ping's default timeout. It returns true only for
        /// IPStatus.Success, and false for any other status or a PingException. Other exceptions
        /// propagate.
        /// </summary>
        public static bool PingIP(string DoNameOrIP)
        {
            bool flag = false;
            try
            {
                PingReply pingReply = new Ping().Send(DoNameOrIP);
                flag = !(pingReply.Status != IPStatus.Success);
                return flag;
            }
            catch (PingException ex)
            {
                return flag;
            }
        }

        /// <summary>
        /// Pings the host pingTimes times in sequence, counting replies and failures
        /// apart; zero or a negative value sends no ping.
        /// </summary>
        public static void PingIPAndLog(string DoNameOrIP, int pingTimes)
        {
            int replies = 0;
            int failures = 0;
            for (int index = 0; index < pingTimes; ++index)
            {
                // Goes through DevOperateLogic.PingIP rather than PingIP in this class, so each
                // try follows that method's rules.
                if (DevOperateLogic.PingIP(DoNameOrIP))
                    ++replies;
                else
                    ++failures;
            }
        }
    }
}
