/*
 * Wraps one discovered MODULE record and exposes its fields as display-ready strings and
 * addresses. The constructor converts the module's current IP and subnet mask into the ip and sm
 * fields once, while the other getters read the wrapped record on every call. Ct_Aes builds one of
 * these for each discovered device to fill a NetDev.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    //------AES70扩展属性――――网络属性集----------
    public class AESModule
    {
        private MODULE _module;

        public AESModule(MODULE module)
        {
            this._module = module;
            Module = module;
            ip = new IPAddress(_module.netCurCfg.curIp);
            sm = new IPAddress(_module.netCurCfg.curSubnetMask);
        }


        public MODULE Module
        {
            get
            {
                return _module;
            }
            set
            {
                _module = value;
            }
        }

        public string name
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                // Only the first 30 bytes of mdlName are decoded, and any zero bytes in that range
                // stay in the string as NUL characters.
                ms.Write(_module.mdlName, 0, 30);
                if (null == Encoding.ASCII.GetString(ms.ToArray()))
                {
                    return "Displayport Converter";
                }
                return Encoding.ASCII.GetString(ms.ToArray());
            }
        }

        public string id
        {
            get
            {
                // Hex digits come out as uppercase pairs, so bytes 0A 1B give "0A1B" once the
                // dashes are removed.
                string id = BitConverter.ToString(_module.mdlID.deviceUid);
                id = id.Replace("-", "");
                return id;
            }
        }

        public string fwVersion
        {
            get
            {
                return _module.verInfo.Swver + "" + _module.verInfo.Hweco + "_" + _module.verInfo.Hwver;
            }
        }

        public string type
        {
            get
            {
                return "Dante";
            }
        }

        public string mac
        {
            get
            {
                string macAddress = BitConverter.ToString(_module.netCurCfg.curMac)
                        .Replace("-", ":");
                return macAddress;
            }
        }

        public IPAddress ip;
        public IPAddress sm;

        public ushort transparentPort
        {
            get
            {
                return MODULE.atpPort;
            }
        }
    }
}
