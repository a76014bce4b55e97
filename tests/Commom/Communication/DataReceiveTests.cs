using DeviceStandIn;
using DevOperate;
using Mconsole.Commom.Communication;
using PeltaNix.Model;
using System;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Commom.Communication
{
    /// <summary>
    /// The console's receive path: frames go out on the device route (DevConnManage over 004), the
    /// stand-in answers on loopback, DataReceive unpacks the reply into the device's DevMess and
    /// raises its event.
    /// </summary>
    public class DataReceiveTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();
        readonly DevRelatedInfo _rel;
        readonly DevMess _dm = new DevMess();

        public DataReceiveTests()
        {
            _device.Start(0, 0, 0);
            _rel = new DevRelatedInfo { guid = CSysMess.NewGuid(), ip = "127.0.0.1", portType = Enum_ConnectType.Network, proid = _device.ProductID, addr = _device.DevAddr };
            _rel.netDev = new NetDev { RemotePort = _device.UdpPort, LoactionIP = "127.0.0.1" };
            CSysMess.GuidAndDevRel[_rel.guid] = _rel;
            CSysMess.GuidAndMess[_rel.guid] = _dm;
            Assert.True(DevConnManage.OpenConnect(_rel));
        }

        public void Dispose()
        {
            DevConnManage.CloseConnect(_rel);
            CSysMess.RemoveGuidParam(_rel.guid);
            _device.Dispose();
        }

        [Fact]
        public void NameReplyFillsDevMessAndRaisesReadName()
        {
            string got = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            ReadNameEvents handler = (key, name) => { if (key == _rel.guid) { got = name; done.Set(); } };
            DataReceive.ReadNameEvent += handler;
            try
            {
                FrameBuild.BuildFrame(_rel, new EmptyModel(), CFunIndex.FUN_DEVNAME_GET, true);
                Assert.True(done.Wait(5000));
            }
            finally
            {
                DataReceive.ReadNameEvent -= handler;
            }
            Assert.Equal("DeviceStandIn", got);
            Assert.Equal("DeviceStandIn", _dm.DevName.NameText);
        }

        [Fact]
        public void SetIsAckedAndGetReadsItBackIntoDevMess()
        {
            uint? err = null;
            ManualResetEventSlim acked = new ManualResetEventSlim(), read = new ManualResetEventSlim();
            AckEvents onAck = (key, e) => { if (key == _rel.guid) { err = e; acked.Set(); } };
            AckEvents onRead = (key, e) => { if (key == _rel.guid) read.Set(); };
            DataReceive.RecAckEvents += onAck;
            DataReceive.ReadAMPFaultStaEvents += onRead;
            try
            {
                AMPProtect protect = new AMPProtect { OnOff = 1, Unused1 = 2, Unused2 = 3, Unused3 = 4 };
                FrameBuild.BuildFrame(_rel, protect, CFunIndex.AMP_PROTECT, true);
                Assert.True(acked.Wait(5000));
                Assert.Equal(0u, err);
                FrameBuild.BuildFrame(_rel, new EmptyModel(), CFunIndex.FUN_DEV_SYSSETUP_GET, true);
                Assert.True(read.Wait(5000));
            }
            finally
            {
                DataReceive.RecAckEvents -= onAck;
                DataReceive.ReadAMPFaultStaEvents -= onRead;
            }
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { _dm.AMPProtect.OnOff, _dm.AMPProtect.Unused1, _dm.AMPProtect.Unused2, _dm.AMPProtect.Unused3 });
        }

        [Fact]
        public void SplitAndJoinedChunksGiveWholeFramesOnly()
        {
            int names = 0;
            ReadNameEvents handler = (key, name) => { if (key == "split") Interlocked.Increment(ref names); };
            CSysMess.GuidAndMess["split"] = new DevMess();
            DataReceive.ReadNameEvent += handler;
            try
            {
                byte[] reply = _device.Answer(FrameBuild.BuildFrame(_rel, new EmptyModel(), CFunIndex.FUN_DEVNAME_GET).Data);
                byte[] bad = (byte[])reply.Clone();
                bad[30] ^= 0x01;
                byte[] stream = new byte[3 + reply.Length * 2 + bad.Length];
                Array.Copy(reply, 0, stream, 3, reply.Length);
                Array.Copy(bad, 0, stream, 3 + reply.Length, bad.Length);
                Array.Copy(reply, 0, stream, 3 + reply.Length + bad.Length, reply.Length);
                // Noise, a whole frame, a corrupt one and a last frame cut in two chunks, handed in
                // off the test's context as the link's receive thread does.
                Thread link = new Thread(() =>
                {
                    DataReceive.MReceiveData("split", stream[..(stream.Length - 10)]);
                    DataReceive.MReceiveData("split", stream[(stream.Length - 10)..]);
                });
                link.Start();
                link.Join();
                SpinWait.SpinUntil(() => names == 2, 5000);
                Thread.Sleep(100);
            }
            finally
            {
                DataReceive.ReadNameEvent -= handler;
                CSysMess.GuidAndMess.TryRemove("split", out _);
            }
            Assert.Equal(2, names);
        }
    }
}
