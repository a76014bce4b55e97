using DevOperate;
using DeviceStandIn;
using PeltaNix.Helper;
using PeltaNix.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TeltaRex;
using TeltaRex.Helper;
using TeltaRex.Model;
using Xunit;

namespace Mconsole.Tests.TeltaRexBLL
{
    /// <summary>
    /// The tool's route to a device stand-in on loopback, joined as the tool's device tree joins it:
    /// Global.DevConn feeds Global.ReceiveBLL, ScanHelper connects and broadcasts.
    /// </summary>
    public class ToolLinkTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();

        public ToolLinkTests()
        {
            _device.Start(0, 0, 0);
            Global.DevConn.StartThread();
            Global.DevConn.AddDataReceiveProEvent(Global.ReceiveBLL.Receive);
        }

        public void Dispose()
        {
            Global.DevConn.RemoveDataEvent(Global.ReceiveBLL.Receive);
            Global.DevConn.CloseThread();
            Global.Info.DeviceList.Clear();
            Global.Info.SysBaseInfo.DevNetList.Clear();
            _device.Dispose();
        }

        /// <summary>
        /// Scans the set address over the given link and waits for the device's info; adds the
        /// device as the device tree does.
        /// </summary>
        DeviceInfo ScanOne(ConnType type, int port)
        {
            Global.SysParam.connType = type;
            Global.SysParam.AutoIP = false;
            Global.SysParam.IP = "127.0.0.1";
            Global.SysParam.UDPLastIP = "127.0.0.1";
            Global.SysParam.PortNo = (uint)port;
            DeviceInfo found = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            Action<string, object, object> onInfo = (key, bas, info) =>
            {
                found = new DeviceInfo { Key = key, BaseMode = (BaseMode)bas };
                Assert.Equal(_device.ProductID, ((ProDevInf)info).ProId);
                done.Set();
            };
            Global.ReceiveBLL.Broadcast_Event += onInfo;
            try
            {
                ScanHelper.Info.ViodScan();
                // The socket package's TCP session now and then never reports a connect that
                // completed at once; the user scans again.
                if (!done.Wait(5000))
                    ScanHelper.Info.ViodScan();
                Assert.True(done.Wait(5000));
            }
            finally
            {
                Global.ReceiveBLL.Broadcast_Event -= onInfo;
            }
            Global.Info.DeviceList.TryAdd(found.Key, found);
            return found;
        }

        [Fact]
        public void SetIsAckedAndGetReadsBackWhatTheDeviceKeeps()
        {
            DeviceInfo dev = ScanOne(ConnType.Tcp, _device.TcpPort);
            Assert.Equal(_device.ProductID, dev.BaseMode.ProductID);

            AMPConfigModel set = new AMPConfigModel
            {
                AMP_V_I_P_Upper = null,
                AMPProtect = new AMPProtect { OnOff = 1, Unused1 = 9 },
                TemperatureStatus = null, Dev_Gain = null, AMPMatchStatus = null,
                AMPVirtual_VI = null, Power_Delay = null, Sensitivity_OnOff = null,
            };
            List<object> acks = new List<object>();
            CountdownEvent acked = new CountdownEvent(1);
            // Replies come from the one receive loop, so the count check and the signal don't race.
            Action<string, object> onAck = (key, bas) => { acks.Add(key); if (!acked.IsSet) acked.Signal(); };
            Global.ReceiveBLL.DevWriteBack_Event += onAck;
            try
            {
                Global.DevConn.SendFrameAdd(dev.Key, new BuildFramesHelper().SetObjToFrameList(set, dev.BaseMode));
                Assert.True(acked.Wait(5000));
            }
            finally
            {
                Global.ReceiveBLL.DevWriteBack_Event -= onAck;
            }
            Assert.Equal(dev.Key, acks.First());
            Assert.Equal(new byte[] { 1, 9, 0, 0 }, _device.Kept[CFunIndex.AMP_PROTECT]);

            CountdownEvent read = new CountdownEvent(8);
            Action onRead = () => { if (!read.IsSet) read.Signal(); };
            Global.ReceiveBLL.SendSuccess_Event += onRead;
            try
            {
                Global.DevConn.SendFrameAdd(dev.Key, new BuildFramesHelper().GetObjToFrameList(dev.AMP, dev.BaseMode));
                Assert.True(read.Wait(10000));
            }
            finally
            {
                Global.ReceiveBLL.SendSuccess_Event -= onRead;
            }
            Assert.Equal(1, dev.AMP.AMPProtect.OnOff);
            Assert.Equal(9, dev.AMP.AMPProtect.Unused1);
        }

        [Fact]
        public void ScanOverUdpThenNameRequestNamesTheDevice()
        {
            DeviceInfo dev = ScanOne(ConnType.DataReturn, _device.UdpPort);
            string name = null;
            ManualResetEventSlim named = new ManualResetEventSlim();
            Action<string, string, BaseMode> onName = (key, devName, bas) => { name = devName; named.Set(); };
            Global.ReceiveBLL.AddDevice_Event += onName;
            try
            {
                // The request the device tree sends for each device it adds.
                Global.DevConn.SendFrameAdd(dev.Key, DataAnalysis.BuildFrame(dev.BaseMode, new char[24], CFunIndex.SendEgDevInf, false));
                Assert.True(named.Wait(5000));
            }
            finally
            {
                Global.ReceiveBLL.AddDevice_Event -= onName;
            }
            Assert.Equal(_device.Name, name);
        }
    }
}
