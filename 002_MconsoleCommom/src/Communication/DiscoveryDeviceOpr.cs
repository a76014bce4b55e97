/*
 * Declares network device discovery. Each instance carries a connection type, an event raised with
 * one NetDev per found device, and private Ct_Aes and ScanNetDevice helpers. Found devices are
 * kept in one static string-keyed ConcurrentDictionary shared by all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Controls;
using DevOperate;
using Mconsole.Commom.Communication.NetworkModule.CT_AES;
using Mconsole.Commom.Communication.NetworkModule;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Mconsole.Commom.Communication
{
    public class DiscoveryDeviceOpr
    {

        public Enum_ConnectType ConnectType { get; set; }
        public delegate void FoundNetDevEvents(NetDev netDev);
        public event FoundNetDevEvents FoundNetEvents;
        /// <summary>
        /// Has no initializer, so it stays null until assigned; member access on it before then
        /// throws NullReferenceException.
        /// </summary>
        public static ConcurrentDictionary<string, NetDev> netDevList;
        private Ct_Aes Ct_Aes_api;
        private ScanNetDevice Netscan;
        public DiscoveryDeviceOpr()
        {

        }

        public void Scan() 
        {

        }

        private void FoundNetDevice(NetDev netDev)
        {

        }
        /// <summary>
        /// Static and takes the Task itself, so its signature matches the Action&lt;Task&gt; that
        /// Task.ContinueWith accepts.
        /// </summary>
        public static void LogExceptions(Task task)
        {

        }


        private static bool IsNativeException(Exception ex)
        {
            return true;
        }
        private void DanteOpr_SetDanteCallbackEvnet()
        {

        }
    }
}
