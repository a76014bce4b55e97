using DevOperate;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Mconsole.Commom.Communication.NetworkModule
{
    /// <summary>
    /// The device settings dialog's use: the found module of netDev's MAC gets the address, mask
    /// and gateway of netDev; the result goes to DoFinshed.
    /// </summary>
    public partial class IPUpdateOpr
    {
        public IPUpdateOpr()
        {
        }

        /// <summary>Set while the dialog's device is being changed.</summary>
        public bool IsLocked { get; set; }

        public event Action<bool, IPParam> DoFinshed
        {
            add { SettingResult_Event += value; }
            remove { SettingResult_Event -= value; }
        }

        public async Task ModifyDeviceIP(NetDev netDev)
        {
            _param = new IPParam { IPAdrees = netDev.ip, Subnet = netDev.mask, Dgatway = netDev.gw };
            NetDev found = DevManager.GetDevices().FirstOrDefault(d => d.MAC == netDev.MAC);
            if (found == null)
            {
                SettingResult_Event?.Invoke(false, _param);
                return;
            }
            await UpdateIPInfo(found);
        }
    }
}
