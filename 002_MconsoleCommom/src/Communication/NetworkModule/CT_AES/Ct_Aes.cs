/*
 * Drives the native AES70 library through CtApi. InitAPI registers the static CallbackFunction
 * together with the adapter address set in GetSingAPI. DiscoverCtAes sends a discovery request and
 * empties the device table. Each reply the library passes to the callback is filtered, mapped onto
 * a MODULE struct, stored in dicModules by its device ID and raised as a NetDev through
 * GetNetDeviceParaEvents. Network changes and reboots go through the same library using the
 * device's IP and ID. A single static lock object serialises most library calls and the dictionary
 * writes, and DeinitAPI, also run by Dispose, releases the library.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using DevOperate;
using Mconsole.Commom.Tools.LogHelper;
using Newtonsoft.Json;
using Mconsole.Commom.Commom.LogHelper;
using Mconsole.Commom.Commom.SaveInforHelp;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    /// <summary>
    /// AES70操作类
    /// </summary>
    public class Ct_Aes : IDisposable
    {
        /// <summary>
        /// 搜索到设备后的通知事件
        /// </summary>
        public event Action<NetDev> GetNetDeviceParaEvents;

        /// <summary>
        /// 单例
        /// </summary>
        private static Ct_Aes _instance = null;

        /// <summary>
        /// 实例化对象
        /// </summary>
        /// <returns></returns>
        public static Ct_Aes GetSingAPI(uint ip)
        {
            // Each call replaces the static instance, so the callback only writes to and raises
            // events on the most recent Ct_Aes; the adapter IP must be set here before InitAPI
            // reads it.
            _networkAdapterIP = ip;
            _instance = new Ct_Aes();
            return _instance;
        }

        /// <summary>
        /// 网卡的IP地址
        /// </summary>
        private static uint _networkAdapterIP = 0;

        /// <summary>
        /// 搜索到的AES70设备类
        /// </summary>
        public Dictionary<string, MODULE> dicModules = new Dictionary<string, MODULE>();

        /// <summary>
        /// Ten fixed slots read by GetRecvData and HaveDataInMalloc; because this is an array of
        /// structs, assigning to dataBuffer[i].Data changes the stored slot itself.
        /// </summary>
        private static DataHead[] dataBuffer = new DataHead[10];

        /// <summary>
        /// 获取到AES70返回信息后的数据处理函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dataLen"></param>
        public static void CallbackFunction(byte[] data, uint dataLen)
        {

            // Replies shorter than 64 bytes are dropped before any byte index is read.
            if (dataLen < 64)
            {
                return;
            }
            if (dataLen == 68 && (data[17] != 0x02))
            {
                return;
            }
            // The 68-byte probe packet has 0x02 at byte 17, so only other packets must carry the
            // whole protocol signature.
            if (dataLen != 68 && (data[8] != 0x41 || data[9] != 0x45 || data[10] != 0x53 || data[11] != 0x36
                    || data[12] != 0x38 || data[13] != 0x2d || data[14] != 0x44 || data[15] != 0x61
                    || data[16] != 0x6e || data[17] != 0x74 || data[18] != 0x65 || data[19] != 0x2d || data[20] != 0x50 || data[21] != 0x72
                    || data[22] != 0x6f || data[23] != 0x74 || data[24] != 0x6f || data[25] != 0x63
                    || data[26] != 0x6f || data[27] != 0x6c))
            {
                return;
            }

            // 121 - 54 is 67 and 122 - 54 is 68, so this picks 68-byte packets whose last byte is
            // 0x08; those are only logged, and every other packet falls through to the MODULE
            // parse.
            if (0x08 == data[121 - 54] && dataLen == 122 - 54)
            {
                OpLog.AddLog("接收到探测信息", LogType.AESInform);



            }
            else
            {
                try
                {
                    // The length check keeps PtrToStructure from reading past the end of the
                    // array, and while no instance exists replies are discarded.
                    if (null != _instance && data.Length >= Marshal.SizeOf(typeof(MODULE)))
                    {
                        // The array is pinned so its address stays fixed while the struct is
                        // copied out, and the pin is released right afterwards.
                        GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
                        MODULE module = (MODULE)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(MODULE));
                        handle.Free();

                        // This write shares lockObject with DiscoverCtAes and NetCfgSet, and a
                        // repeated reply for the same device ID overwrites the earlier entry
                        // instead of adding a second one.
                        lock (lockObject)
                        {
                            _instance.dicModules[module.mdlID.deviceUidStr] = module;
                        }
                        _instance.GetNetDeviceParaEvents?.Invoke(_instance.AESModuleToDevNet(module));
                    }
                }
                catch (Exception ex)
                {
                    OpLog.AddLog("AES回调错误", LogType.Error);
                }
            }
        }

        public byte GetRecvData(byte[] recvData, ref uint recvLen)
        {
            // Returns 1 after moving the first slot that holds at most 512 bytes into recvData and
            // emptying that slot, or 0 if no slot qualifies; larger entries are passed over and
            // left in place, and recvData must hold at least DataSize bytes.
            byte getRet = 0;

            for (int i = 0; i < 10; i++)
            {
                if (dataBuffer[i].Data != null)
                {
                    if (dataBuffer[i].DataSize <= 512)
                    {
                        Array.Copy(dataBuffer[i].Data, recvData, (int)dataBuffer[i].DataSize);
                        recvLen = dataBuffer[i].DataSize;
                        getRet = 1;
                        dataBuffer[i].Data = null;
                        dataBuffer[i].DataSize = 0;
                        break;
                    }
                }
            }
            return getRet;
        }

        /// <summary>
        /// Returns true as soon as any slot is occupied, including slots that GetRecvData skips for
        /// exceeding 512 bytes.
        /// </summary>
        public bool HaveDataInMalloc()
        {
            for (int i = 0; i < 10; i++)
            {
                if (dataBuffer[i].Data != null)
                {
                    return true;
                }
            }
            return false;
        }


        private static readonly object lockObject = new object();

        /// <summary>
        /// 定义数据结构类
        /// </summary>
        public struct DataHead
        {
            public byte[] Data;
            public uint DataSize;
        }

        private static bool threadExitFlag = false;
        private static uint localIP = 0;
        private static byte[] localMdlID = new byte[32];

        private static byte[] destMdlName = System.Text.Encoding.ASCII.GetBytes("Displayport Converter");//存储bytes类型

        private static byte[] curName = new byte[32];

        /// <summary>
        /// DataReceived监听
        /// </summary>
        public void TestLibSendTask()
        {
            DiscoverCtAes();
        }

        public void DiscoverTask()
        {
            TestLibSendTask();
        }

        /// <summary>
        /// DataReceived监听
        /// </summary>
        public void TestLibRecvTask()
        {
            TestLibSendTask();
        }

        //--------------测试API函数------------------------------------------

        /// <summary>
        /// 初始化CTAES库
        /// </summary>
        /// <returns></returns>
        public bool InitAPI()
        {
            // The delegate is stored in the static CtApi.DataReceived field as well as passed to
            // the library, so it stays referenced while native code can call it; the library
            // reports success as 1.
            CtApi.DataReceived = CallbackFunction;
            int ret = CtApi.CtApiInit(CtApi.DataReceived, _networkAdapterIP);
            return ret == 1;
        }

        /// <summary>
        /// 获取DLL版本
        /// </summary>
        /// <returns></returns>
        public string GetLibVersion()
        {
            // The version is read from this 11-byte buffer as a zero-terminated string and decoded
            // with code page 936; a non-1 return or an empty string gives null.
            byte[] versionBuf = new byte[11];
            int ret = CtApi.CtApiLibVersionGet(versionBuf);

            if (ret != 1)
            {
                return null;
            }
            else
            {
                int length = 0;
                for (int i = 0; ; ++i)
                {
                    if (0 == versionBuf[i])
                    {
                        length = i;
                        break;
                    }
                }

                if (length == 0)
                    return null;
                else
                    return System.Text.Encoding.GetEncoding(936).GetString(versionBuf, 0, length);

            }
        }

        /// <summary>
        /// 开始搜索AES70设备
        /// 搜索到设备后会调用注册的设备搜索回调函数
        /// </summary>
        public void DiscoverCtAes()
        {
            try
            {
                lock (lockObject)
                {

                    // The discover result is not checked, and the table is cleared inside the same
                    // lock, so callbacks on other threads that wait for the lock add their devices
                    // after the clear.
                    int ret = CtApi.CtApiDiscover();
                    dicModules.Clear();
                }
            }
            catch
            {
                // An exception during discovery also deinitialises the library, so InitAPI must
                // run again before any further library call.
                DeinitAPI();
                OpLog.AddLog("搜索AES70设备异常！", LogType.Error);
            }
        }

        /// <summary>
        /// 向AES70设备设置络参数。
        /// </summary>
        /// <param name="newModuleInfo">AES70设备的新配置信息</param>
        /// <param name="oriIP">AES70设备原来的IPV4地址</param>
        /// <returns></returns>
        public bool NetCfgSet(MODULE newModuleInfo, uint oriIP)
        {
            lock (lockObject)
            {
                int ret = 0;

                // The current-config fields of this local copy are overwritten from the requested
                // settings, so the entry stored in dicModules after success shows the new address;
                // only netSetCfg is sent to the device.
                newModuleInfo.netCurCfg.curMac = newModuleInfo.netSetCfg.mac;
                newModuleInfo.netCurCfg.curIp = newModuleInfo.netSetCfg.ip;
                newModuleInfo.netCurCfg.curSubnetMask = 0xFF0000;
                newModuleInfo.netCurCfg.curGateway = newModuleInfo.netSetCfg.gateway;
                newModuleInfo.netCurCfg.curDynamicStatic = 0; //固定IP

                // The device is addressed by oriIP, the address it had before this change.
                ret = CtApi.CtApiNetCfgSet(oriIP, newModuleInfo.mdlID.deviceUid, ref newModuleInfo.netSetCfg);

                // The reboot is sent whatever the set call returned, before that result is
                // checked; RebootCtAes takes lockObject again, which the same thread can re-enter.
                RebootCtAes(oriIP, newModuleInfo.mdlID.deviceUid);

                if (ret != 1)
                {
                    OpLog.AddLog("设置AES70设备网络状态失败！", LogType.Error);
                    return false;
                }
                else
                {
                    OpLog.AddLog("设置成功", LogType.AESInform);
                    dicModules[newModuleInfo.mdlID.deviceUidStr] = newModuleInfo;

                    return true;
                }
            }
        }

        /// <summary>
        /// 让指定的AES70设备进行重启。
        /// </summary>
        /// <param name="aesIP">AES70设备的IPV4地址</param>
        /// <param name="mdlID">AES70设备的唯一ID标识</param>
        public void RebootCtAes(uint aesIP, byte[] mdlID)
        {
            lock (lockObject)
            {
                int ret = CtApi.CtApiMdlReboot(aesIP, mdlID);
                if (ret != 1)
                {
                    OpLog.AddLog("发送AES70设备重启功能失败！", LogType.Error);
                }
                else
                {
                    OpLog.AddLog("重启成功！", LogType.AESInform);
                }
            }
        }

        /// <summary>
        /// 反初始AES70库
        /// </summary>
        public void DeinitAPI() 
        {
            lock (lockObject)
            {
                CtApi.CtApiDeinit();
            }
        }

        public void Dispose()
        {
            DeinitAPI();
        }

        //-------------辅助API函数-------
        /// <summary>
        /// Converts an <see cref="MODULE" /> object into a <see cref="DevOperate.NetDev" /> object.
        /// </summary>
        /// <param name="discoverModule">The <see cref="MODULE" /> object to convert.</param>
        /// <returns>A <see cref="DevOperate.NetDev" /> object.</returns>
        private NetDev AESModuleToDevNet(MODULE discoverModule)
        {
            // The whole MODULE is kept as JSON in sourceDataJson alongside the mapped fields.
            string sourceJson = JsonConvert.SerializeObject(discoverModule);

            AESModule aesModule = new AESModule(discoverModule);

            var devNet = new NetDev
            {
                name = aesModule.name,
                macAddress = aesModule.mac,
                deviceType = DeviceType.AES70,
                productId = EnumHelper.ConvertToOhters<ModelNameType>(aesModule.name, ModelNameType.CADTC1005C),//匹配成产品类型
                productFwVersion = aesModule.fwVersion,
                port = aesModule.transparentPort,
                ip = aesModule.ip,
                sm = aesModule.sm,
                deviceId = aesModule.id,
                sourceDataJson = sourceJson
            };
            OpLog.AddLog("设备搜索回调函数检测到设备" + JsonConvert.SerializeObject(devNet), LogType.AESInform);
            return devNet;
        }

        /// <summary>
        /// LongToIPAddress
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        private IPAddress LongToIPAddress(uint ip)
        {
            IPAddress IP = new IPAddress(ip);
            return IP;
        }

        private string LongToIPAddressString(uint ip)
        {
            IPAddress IP = new IPAddress(ip);
            return IP.ToString();
        }

        public static uint IPAddressStringToLong(string ip)
        {
            return BitConverter.ToUInt32(IPAddress.Parse(ip).GetAddressBytes(), 0);
        }
    }
}
