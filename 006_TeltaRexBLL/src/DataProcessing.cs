/*
 * Decodes incoming device frames and routes each one, by the function index in its header, to a
 * handler that parses the body and raises events. Receive has DataAnalysis.GetBaseMode fill a
 * BaseMode and return a body offset, then sends device-info, device-name, acknowledgement and
 * TCP-server replies to their own handlers and everything else to PL_FUN_ALL. PL_FUN_ALL stores
 * most read-backs in the device record that Global.Info finds by key, then raises ReadBack_Event
 * followed by SendSuccess_Event. The key is passed unchanged into every event, so subscribers can
 * tell which link a frame came from.
 */
using DevOperate;
using TeltaRex.BLL;
using TeltaRex.Helper;
using PeltaNix.Model;
using System;
using System.Collections.Generic;
using System.IO;

namespace TeltaRex.BLL
{
    /// <summary>
    /// Keeps no per-frame state between calls: each Receive builds a new BaseMode and new result
    /// objects, and its only shared state is the set of event subscribers.
    /// </summary>
    public class DataProcessing : IDisposable
    {
        #region 广播事件
        /// <summary>
        /// 收到数据广播
        /// </summary>
        public event Action<string, object, object> Broadcast_Event;
        /// <summary>
        /// 搜索到匹配设备广播
        /// </summary>
        public event Action<string, string, BaseMode> AddDevice_Event;
        /// <summary>
        /// 下发设备回写广播
        /// </summary>
        public event Action<string, object> DevWriteBack_Event;
        /// <summary>
        /// 登录成功广播 （其实就是发送成功）
        /// </summary>
        public event Action SendSuccess_Event;
        /// <summary>
        /// A channel block the device read back (e.g. a Gain), for whoever asked for it on that link.
        /// </summary>
        public event Action<string, object> ReadBack_Event;
        /// <summary>
        /// Dispose releases nothing, so event subscribers stay attached after it is called.
        /// </summary>
        public void Dispose() { }
        #endregion
        public bool Enable { get; set; } = true;
        #region 收包逻辑
        /// <summary>
        /// The IsNet flag selects the frame layout used by GetBaseMode and every handler. In this
        /// overload, ACK codes and TCP server replies go to PL_FUN_ACK_GET.
        /// </summary>
        public void Receive(string key, byte[] frame, bool IsNet = false)
        {
            ushort ep = 0;
            //只解析帧体
            BaseMode baseMode = new BaseMode();
            // GetBaseMode fills baseMode's header fields, FunIndex among them, and returns the
            // offset every handler gets. Some handlers read at offset - 8 and others at offset
            // itself, so both reads depend on the returned offset's meaning.
            int offset = DataAnalysis.GetBaseMode(baseMode, ref ep, frame, IsNet);
            // A FunIndex value with no case here falls to PL_FUN_ALL, whose own default returns
            // without raising any event.
            switch ((CFunIndex)baseMode.FunIndex)
            {
                case CFunIndex.FUN_DEV_INFO_GET:
                    PL_FUN_DEV_INFO_GET(baseMode, key, frame, offset, IsNet);//配对设备
                    break;
                case CFunIndex.FUN_DEVNAME_GET:
                    PL_FUN_DEVNAME_GET(baseMode, key, frame, offset, IsNet);//配对设备
                    break;
                // Plain ACKs and the four TCP-server replies share one handler, so a successful
                // server reply also raises DevWriteBack_Event and SendSuccess_Event.
                case CFunIndex.FUN_ACK_GET:
                case CFunIndex.FUN_TCP_SERVER_CONNECT_ACK:
                case CFunIndex.FUN_TCP_SERVER_DEV_LIST_GET_ACK:
                case CFunIndex.FUN_TCP_SERVER_LINK_DEV_ACK:
                case CFunIndex.FUN_TCP_SERVER_LOGIN_IN_ACK:
                    PL_FUN_ACK_GET(baseMode, key, frame, offset, IsNet);
                    break;
                default:
                    PL_FUN_ALL(baseMode, key, frame, offset, IsNet);
                    break;
            }
        }

        /// <summary>
        /// This overload always parses in Bluetooth mode, since IsNet is fixed to false, and like
        /// the other overload it sends ACK and TCP server replies to PL_FUN_ACK_GET.
        /// </summary>
        public void Receive(string key, byte[] frame)
        {
            // Bluetooth layout is fixed here, so a network frame passed to this overload is parsed
            // with the wrong field positions.
            bool IsNet = false;
            ushort ep = 0;
            //只解析帧体
            BaseMode baseMode = new BaseMode();
            int offset = DataAnalysis.GetBaseMode(baseMode, ref ep, frame, IsNet);
            switch ((CFunIndex)baseMode.FunIndex)
            {
                case CFunIndex.FUN_DEV_INFO_GET:
                    PL_FUN_DEV_INFO_GET(baseMode, key, frame, offset, IsNet);//配对设备
                    break;
                case CFunIndex.FUN_DEVNAME_GET:
                    PL_FUN_DEVNAME_GET(baseMode, key, frame, offset, IsNet);//配对设备
                    break;
                case CFunIndex.FUN_ACK_GET:
                    PL_FUN_ACK_GET(baseMode, key, frame, offset, IsNet);
                    break;
                case CFunIndex.FUN_TCP_SERVER_CONNECT_ACK:
                case CFunIndex.FUN_TCP_SERVER_DEV_LIST_GET_ACK:
                case CFunIndex.FUN_TCP_SERVER_LINK_DEV_ACK:
                case CFunIndex.FUN_TCP_SERVER_LOGIN_IN_ACK:
                    PL_FUN_ACK_GET(baseMode, key, frame, offset, IsNet);
                    break;
                default:
                    PL_FUN_ALL(baseMode, key, frame, offset, IsNet);
                    break;
            }
        }


        /// <summary>
        /// 获取设备信息
        /// </summary>
        private void PL_FUN_DEV_INFO_GET(BaseMode baseModel, string key, byte[] frame, int offset, bool IsNet = false)
        {
            ProDevInf devInfo = new ProDevInf();
            // Only Bluetooth frames are padded: 4 zero bytes go in after byte 20 so the body sits
            // where RestoreObject reads it at offset - 8. For example, a 30-byte frame becomes 34
            // bytes, with old bytes 20–29 moved to 24–33. A frame shorter than 20 bytes makes
            // stream.Write throw.
            if (!IsNet)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(frame, 0, 20);
                    stream.Write(new byte[4], 0, 4);
                    stream.Write(frame, 20, frame.Length - 20);
                    frame = stream.ToArray();
                }
            }
            DataAnalysis.RestoreObject(devInfo, frame, offset - 8, IsNet);
            UInt32 devId = devInfo.ProId;
            // Subscribers get both the parsed header and the device info; nothing is cached in
            // Global.Info for this function.
            Broadcast_Event?.Invoke(key, baseModel, devInfo);
        }
        /// <summary>
        /// 获取设备名称
        /// </summary>
        private void PL_FUN_DEVNAME_GET(BaseMode baseModel, string key, byte[] frame, int offset, bool IsNet = false)
        {
            ProDevName devName = new ProDevName();
            // Frame length stands in for the transport here, independent of IsNet. A frame over 60
            // bytes is taken as network and gets a 64-byte name buffer; a 40-byte frame gets 24.
            // The array is sized before RestoreObject runs so the name field has a length for that
            // frame kind.
            if (frame.Length > 60)//网络传输
            {
                devName.DevName = new byte[64];
            }
            else//蓝牙
            {
                devName.DevName = new byte[24];
            }
            DataAnalysis.RestoreObject(devName, frame, offset - 8, IsNet);

            Ack stDevName = new Ack();
            DataAnalysis.RestoreObject(stDevName, frame, offset, IsNet);

            ProDevName Namebuf = devName;

            // Only the decoded name text and the header reach subscribers, not the raw name bytes.
            AddDevice_Event?.Invoke(key, devName.NameText, baseModel);
        }
        /// <summary>
        /// 其它（ACK已经被上面已经暂用了，它放置的是一些类型）
        /// </summary>
        private void PL_FUN_ALL(BaseMode baseModel, string key, byte[] frame, int offset, bool IsNet = false)
        {
            Ack stDevName = new Ack();
            DataAnalysis.RestoreObject(stDevName, frame, offset - 8, IsNet);

            // FunIndex is compared directly with CFunIndex constants here, without the cast
            // Receive uses. A function with no case returns before SendSuccess_Event, so unknown
            // frames raise nothing.
            switch (baseModel.FunIndex)//功能索引
            {
                case CFunIndex.FUN_DEV_MODE_LIST:
                    List<AMP_V_I_P_Upper> amp_V_I_Ps = new List<AMP_V_I_P_Upper>();
                    DataAnalysis.RestoreAMP_V_I_P(amp_V_I_Ps, frame, offset, IsNet);
                    var model = Global.Info.GetDeviceInfoForGuid(key);
                    // Order is Workmode descending, then OutMode ascending, then Impedance
                    // ascending. For example, (Workmode 1, OutMode 0), (2, 1) and (2, 0) sort to
                    // (2, 0), (2, 1), (1, 0). List.Sort is not stable, so entries equal on all
                    // three keys may swap.
                    amp_V_I_Ps.Sort((x, y) =>
                    {
                        if (x.Workmode != y.Workmode)
                            return y.Workmode.CompareTo(x.Workmode);
                        else if (x.OutMode != y.OutMode)
                            return x.OutMode.CompareTo(y.OutMode);
                        else
                            return x.Impedance.CompareTo(y.Impedance);
                    });
                    // If no device is registered for the key, the cache is skipped but the
                    // read-back is still raised.
                    if (model != null)
                    {
                        // The cache and ReadBack_Event receive the same list instance, so a
                        // subscriber that changes it also changes the cached copy.
                        model.AMP.AMP_V_I_P_Upper = amp_V_I_Ps;
                    }
                    ReadBack_Event?.Invoke(key, amp_V_I_Ps);
                    break;
                case CFunIndex.FUN_DEV_SYSSETUP_GET:
                    // The SYSSETUP, temperature and delay replies all parse into AMPProtect but
                    // land in different fields (AMPProtect, TemperatureStatus, Power_Delay). Keep
                    // each case paired with its own field.
                    AMPProtect ampProtect = new AMPProtect();
                    DataAnalysis.RestoreObject(ampProtect, frame, offset, IsNet);
                    var model1 = Global.Info.GetDeviceInfoForGuid(key);
                    if (model1 != null)
                    {
                        model1.AMP.AMPProtect = ampProtect;
                    }
                    ReadBack_Event?.Invoke(key, ampProtect);
                    break;
                case CFunIndex.FUN_DEV_TEMPERATURE_GET_STATUE:
                    AMPProtect ampTemperature = new AMPProtect();
                    DataAnalysis.RestoreObject(ampTemperature, frame, offset, IsNet);
                    var model2 = Global.Info.GetDeviceInfoForGuid(key);
                    if (model2 != null)
                    {
                        model2.AMP.TemperatureStatus = ampTemperature;
                    }
                    ReadBack_Event?.Invoke(key, ampTemperature);
                    break;
                case CFunIndex.FUN_DEV_TEMP_LIMIT_GAIN_GET:
                    AMPTempLimit ampTempLimit = new AMPTempLimit();
                    DataAnalysis.RestoreObject(ampTempLimit, frame, offset, IsNet);
                    var model3 = Global.Info.GetDeviceInfoForGuid(key);
                    if (model3 != null)
                    {
                        // The temperature-limit reply is stored in Dev_Gain, not in a field named
                        // after it.
                        model3.AMP.Dev_Gain = ampTempLimit;
                    }
                    ReadBack_Event?.Invoke(key, ampTempLimit);
                    break;
                case CFunIndex.FUN_DEV_WORK_MATCH_INFO_GET:
                    AMPMatchStatus ampMatchStatus = new AMPMatchStatus();
                    DataAnalysis.RestoreObject(ampMatchStatus, frame, offset, IsNet);
                    var model4 = Global.Info.GetDeviceInfoForGuid(key);
                    if (model4 != null)
                    {
                        model4.AMP.AMPMatchStatus = ampMatchStatus;
                    }
                    ReadBack_Event?.Invoke(key, ampMatchStatus);
                    break;
                case CFunIndex.FUN_DEV_VIRTUAL_POWER_GET_STATUE:
                    AMPVirtual_VI ampVirtual_VI = new AMPVirtual_VI();
                    DataAnalysis.RestoreObject(ampVirtual_VI, frame, offset, IsNet);
                    var model5 = Global.Info.GetDeviceInfoForGuid(key);
                    if (model5 != null)
                    {
                        model5.AMP.AMPVirtual_VI = ampVirtual_VI;
                    }
                    ReadBack_Event?.Invoke(key, ampVirtual_VI);
                    break;
                case CFunIndex.FUN_DEV_DELAY_GET:
                    AMPProtect ampDelay1 = new AMPProtect();
                    DataAnalysis.RestoreObject(ampDelay1, frame, offset, IsNet);
                    var model6 = Global.Info.GetDeviceInfoForGuid(key);
                    if (model6 != null)
                    {
                        model6.AMP.Power_Delay = ampDelay1;
                    }
                    ReadBack_Event?.Invoke(key, ampDelay1);
                    break;
                case CFunIndex.FUN_DEV_SENSIVITY_GET:
                    AMP_Sensitivity_OnOff sensitivity_OnOff = new AMP_Sensitivity_OnOff();
                    DataAnalysis.RestoreObject(sensitivity_OnOff, frame, offset, IsNet);
                    var model7 = Global.Info.GetDeviceInfoForGuid(key);
                    if (model7 != null)
                    {
                        model7.AMP.Sensitivity_OnOff = sensitivity_OnOff;
                    }
                    ReadBack_Event?.Invoke(key, sensitivity_OnOff);
                    break;
                // Gain, DEQ and PEQ replies are decoded by RestoreBlock from fixed frame positions
                // instead of the offset, and are only raised, not cached in Global.Info.
                case CFunIndex.FUN_GAIN_GET:
                    ProGain gain = new ProGain { Gain = new Gain() };
                    ReadBack_Event?.Invoke(key, RestoreBlock(gain, gain.Gain, frame, IsNet));
                    break;
                case CFunIndex.FUN_DEQ_GET:
                    ProDeq deq = new ProDeq { Deq = new Deq() };
                    ReadBack_Event?.Invoke(key, RestoreBlock(deq, deq.Deq, frame, IsNet));
                    break;
                case CFunIndex.FUN_PEQ_GET:
                    ProPeq peq = new ProPeq { Peq = new Peq() };
                    ReadBack_Event?.Invoke(key, RestoreBlock(peq, peq.Peq, frame, IsNet));
                    break;
                case CFunIndex.FUN_CHIP_NO_GET:
                    // Chip numbers are raised to subscribers but not cached.
                    ChipNOPack chip = new ChipNOPack();
                    DataAnalysis.RestoreObject(chip, frame, offset, IsNet);
                    ReadBack_Event?.Invoke(key, chip);
                    break;
                default:
                    return;
            }
            // A block read back counts as one frame done for whoever waits on the sends.
            SendSuccess_Event?.Invoke();
        }
        /// <summary>
        /// A channel block the device answered, whole: its module (the module index every block
        /// the program sends starts with) and then its data.
        /// </summary>
        private static T RestoreBlock<T>(T block, object data, byte[] frame, bool IsNet) where T : ProBase
        {
            // The payload starts at byte 20 for network frames and byte 16 for Bluetooth, and
            // leaves out the last 4 bytes. For example, a 40-byte Bluetooth frame gives a 20-byte
            // payload from bytes 16–35. A frame shorter than start + 4 gives a negative array
            // size, and the allocation throws OverflowException.
            int start = IsNet ? 20 : 16, index = 0;
            byte[] payload = new byte[frame.Length - start - 4];
            Array.Copy(frame, start, payload, 0, payload.Length);
            // Both reads share index by ref, so the data block is read from where the DevModule
            // ends. The block's fields must follow the module's layout in that order.
            block.DevModule = (DevModule)AppHelper.ByteSerializeHelper.BytesToObject(payload, new DevModule(), ref index);
            AppHelper.ByteSerializeHelper.BytesToObject(payload, data, ref index);
            return block;
        }
        /// <summary>
        /// 设置设备回复
        /// </summary>
        private void PL_FUN_ACK_GET(BaseMode baseModel, string key, byte[] frame, int offset, bool IsNet = false)
        {
            Ack stAck = new Ack();
            // The ACK is read at offset - 8 through FramDataHelper, not DataAnalysis, and then
            // checked against the raw frame and key.
            FramDataHelper.RestoreObject(stAck, frame, offset - 8, IsNet);
            FramDataHelper.CheckAck(stAck, null, key, frame);//验证ack数据
            // Only ErrType 0 raises events. Any other error code leaves both DevWriteBack_Event
            // and SendSuccess_Event silent, so a waiter on sends gets no signal for a rejected
            // write.
            if (stAck.ErrType == 0)
            {
                DevWriteBack_Event?.Invoke(key, baseModel);//回调一下方便外面使用
                SendSuccess_Event?.Invoke();
            }
        }
        #endregion
    }
}
