using DevOperate;
using Mconsole.Services;
using System;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// A DEQ band of the device the home screen builds against the device stand-in on loopback.
    /// The panel's view model builds chart models (WPF brushes) and can't run here, so the test
    /// goes through the link calls its Send button and its read-back make.
    /// </summary>
    public class DeqPanelTests : HomeDeviceTest
    {
        [Fact]
        public void DeqBandReachesTheDeviceAndReadsBack()
        {
            ProDeq band = Mess.DeqList[TileKey("DEQProcessView", "IN|2")][0];
            band.Deq.Deq_Ff = 1000;
            band.Deq.Deq_Gain = -6;

            Assert.True(DevOperateRelevantMethod.Instance.SendBlock(CSysMess.CurDevRel, band, CFunIndex.FUN_DEQ_SET));
            // The band is the frame's last ten words: para, index, fs, ff, bw, gain, q, filter, slope, eq.
            Kept(CFunIndex.FUN_DEQ_SET, band, k => BitConverter.ToSingle(k, k.Length - 20) == -6 && BitConverter.ToSingle(k, k.Length - 28) == 1000);

            // The panel's read-back: the device's answer replaces the band's Deq.
            Deq sent = band.Deq;
            Assert.True(DevOperateRelevantMethod.Instance.ReadDeq(CSysMess.CurDevRel, band));
            Assert.True(Wait(() => band.Deq != sent));
            Assert.Equal(-6f, band.Deq.Deq_Gain);
            Assert.Equal(1000f, band.Deq.Deq_Ff);
        }
    }
}
