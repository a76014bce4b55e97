using DevOperate;
using Mconsole.Commom.Helper;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// A channel's PEQ on the device the home screen builds, against the device stand-in on
    /// loopback. The panel's view model holds WPF visibilities and its chart WPF brushes, so they
    /// can't run here: the test goes through the channel model the panel listens to, the curve
    /// helper its chart draws with and the link calls its commands make.
    /// </summary>
    public class PeqPanelTests : HomeDeviceTest
    {
        [Fact]
        public void ABandOfTheHomeDevicePeaksWhereItIsAndItsAnswerIsShownUntilThePanelCloses()
        {
            string key = "In2";
            ProPeq[] bands = Mess.Peq_In_List[key];
            // As PEQModel.Of builds it, without the EQ bypass (its block holds a WPF type).
            PEQModel channel = new PEQModel { Channal = key, Peq = new ObservableCollection<ProPeq>(bands), Hpf = Mess.Hpf_In_List[key], Lpf = Mess.Lpf_In_List[key] };
            List<string> changed = new List<string>();
            channel.ChangedEvent += (k, model) => changed.Add(k);

            // A band edited on the channel names its index; the curve (filters at 20 Hz and 20 kHz)
            // peaks at the band.
            bands[1].Peq.Gain = 6;
            Assert.Equal(new[] { "1" }, changed);
            var line = PeqLineHelper.MakePeqLine(bands.Select(b => new ProPeq { Peq = (global::DevOperate.Peq)b.Peq.Clone() }).ToArray(), channel.Hpf, channel.Lpf, 48000, 200);
            Assert.All(line.Item2, a => Assert.False(double.IsNaN(a)));
            int top = Array.IndexOf(line.Item2, line.Item2.Max());
            Assert.InRange(line.Item1[top], 900, 1100);
            Assert.Equal(6, line.Item2[top], 0);

            // The panel's OK sends the band; the device's answer replaces it and is reported as "All".
            Assert.True(DevOperateRelevantMethod.Instance.SendBlock(CSysMess.CurDevRel, bands[1], CFunIndex.FUN_PEQ_SET));
            Kept(CFunIndex.FUN_PEQ_SET, bands[1], k => BitConverter.ToSingle(k, 8) == 6);
            global::DevOperate.Peq sent = bands[1].Peq;
            Assert.True(DevOperateRelevantMethod.Instance.ReadPeq(CSysMess.CurDevRel, bands[1]));
            Assert.True(Wait(() => bands[1].Peq != sent));
            Assert.Equal("All", changed[changed.Count - 1]);
            bands[1].Peq.Q = 2;
            Assert.Equal("1", changed[changed.Count - 1]);

            // A closed panel's channel no longer watches the device's bands.
            int count = changed.Count;
            channel.Release();
            bands[1].Peq.Q = 3;
            Assert.Equal(count, changed.Count);
        }
    }
}
