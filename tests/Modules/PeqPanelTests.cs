using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// A PEQ band against the device stand-in on loopback. The panel's view model holds WPF
    /// visibilities and can't run here, so the test goes through the channel model it listens to
    /// and the link calls it makes.
    /// </summary>
    public class PeqPanelTests : LinkedPanelTest
    {
        [Fact]
        public void PeqBandEditReachesTheDeviceAndItsAnswerIsShownUnsent()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            DevRelatedInfo rel = CSysMess.CurDevRel;
            ProPeq[] bands = { new ProPeq { DevModule = new DevModule { Index = 60 }, Peq = new Peq { Fc = 100, Q = 1 } }, new ProPeq { DevModule = new DevModule { Index = 61 }, Peq = new Peq { Fc = 1000, Q = 1 } } };
            PEQModel channel = new PEQModel { Channal = "Out1", Peq = new ObservableCollection<ProPeq>(bands) };
            List<string> changed = new List<string>();
            channel.ChangedEvent += (key, model) => changed.Add(key);

            // A band edited on the channel names its index (the panel sends that band).
            bands[1].Peq.Gain = -6;
            Assert.Equal(new[] { "1" }, changed);
            Assert.True(link.SendBlock(rel, bands[1], CFunIndex.FUN_PEQ_SET));
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Blocks.TryGetValue((CFunIndex.FUN_PEQ_SET, 61), out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            // The module index, then the band: fc, gain, q, then type and bypass bytes.
            Assert.Equal(1000f, BitConverter.ToSingle(kept, 4));
            Assert.Equal(-6f, BitConverter.ToSingle(kept, 8));

            // The device's answer replaces the band and is reported as "All" (shown, not sent
            // again); an edit of the new band still names its index.
            bands[1].Peq.Gain = 3;
            Assert.True(link.ReadPeq(rel, bands[1]));
            for (int i = 0; i < 100 && bands[1].Peq.Gain != -6; i++)
                Thread.Sleep(50);
            Assert.Equal(-6f, bands[1].Peq.Gain);
            Assert.Equal("All", changed[changed.Count - 1]);
            bands[1].Peq.Q = 2;
            Assert.Equal("1", changed[changed.Count - 1]);
        }
    }
}
