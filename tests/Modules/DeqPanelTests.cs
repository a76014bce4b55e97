using DevOperate;
using Mconsole.Services;
using System;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// A DEQ band against the device stand-in on loopback. The panel's view model builds chart
    /// models (WPF brushes) and can't run here, so the test goes through the link calls it makes.
    /// </summary>
    public class DeqPanelTests : LinkedPanelTest
    {
        [Fact]
        public void DeqBandReachesTheDeviceAndReadsBack()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            DevRelatedInfo rel = CSysMess.CurDevRel;
            ProDeq band = new ProDeq { DevModule = new DevModule { Index = 21 }, Deq = new Deq { Deq_Index = 1, Deq_Ff = 1000, Deq_Gain = -6, Deq_Filter = 2 } };

            Assert.True(link.SendBlock(rel, band, CFunIndex.FUN_DEQ_SET));
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_DEQ_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            // The band is the frame's last ten words: para, index, fs, ff, bw, gain, q, filter, slope, eq.
            int at = kept.Length - 40;
            Assert.Equal(1u, BitConverter.ToUInt32(kept, at + 4));
            Assert.Equal(1000f, BitConverter.ToSingle(kept, at + 12));
            Assert.Equal(-6f, BitConverter.ToSingle(kept, at + 20));
            Assert.Equal(2u, BitConverter.ToUInt32(kept, at + 28));

            // The panel's read-back: the device's answer (that band's) replaces the band's Deq.
            ProDeq shown = new ProDeq { DevModule = new DevModule { Index = 21 }, Deq = new Deq() };
            Assert.True(link.ReadDeq(rel, shown));
            for (int i = 0; i < 100 && shown.Deq.Deq_Gain != -6; i++)
                Thread.Sleep(50);
            Assert.Equal(-6f, shown.Deq.Deq_Gain);
            Assert.Equal(1000f, shown.Deq.Deq_Ff);
        }
    }
}
