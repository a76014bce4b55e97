using DevOperat;
using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The limiter panel: its threshold reaches the device stand-in on loopback, and its value check keeps the
    /// threshold within the amplifier's range.
    /// </summary>
    public class LimiterTests : LinkedPanelTest
    {
        static ProPeakDrc Limiter() => new ProPeakDrc { PeakDrc = new PeakDrc() };

        [Fact]
        public void ThresholdSetOnThePanelReachesTheDevice()
        {
            ProPeakDrc spk1 = Limiter(), spk2 = Limiter();
            CSysMess.CurMess = new DevMess { ClipList = new Dictionary<string, ProPeakDrc> { ["Spk1"] = spk1, ["Spk2"] = spk2 } };

            LimiterViewModel panel = new LimiterViewModel("LimiterSpk2");
            panel.ChangeAttack = -20;

            Assert.Equal(-20f, spk2.PeakDrc.Thrd);
            Assert.Equal(0f, spk1.PeakDrc.Thrd);
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_LIMITER_SET, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(-20f, BitConverter.ToSingle(kept, 0));
        }

        [Fact]
        public void ThresholdIsClampedToTheAmplifiersRange()
        {
            // 77.5 V into 8 ohm is 40 dBu at the amplifier's output; with 32 dB of amplifier gain the
            // limiter's threshold may reach 8 dB at most.
            ProPeakDrc spk1 = Limiter();
            CSysMess.CurMess = new DevMess
            {
                ClipList = new Dictionary<string, ProPeakDrc> { ["Spk1"] = spk1 },
                AMPImpedance = new ArrayFloat { values = new[] { new ArrayFloatModel { Value = 8 } } },
                AMP_V_I_P_Upper = new List<AMP_V_I_P_Upper> { new AMP_V_I_P_Upper { Impedance = 4, Voltage_Upper = 50 }, new AMP_V_I_P_Upper { Impedance = 8, Voltage_Upper = 77.5f } },
                ChannelAMPParamList = new Dictionary<string, ProChanAMPInfo> { ["Spk1"] = new ProChanAMPInfo { AMPInfo = new ChanAMPInfo { AMPGain = 32 } } },
            };

            LimiterViewModel panel = new LimiterViewModel("LimiterSpk1");
            panel.ChangeAttack = 20;
            Assert.Equal(8f, spk1.PeakDrc.Thrd, 3);
            panel.ChangeAttack = -200;
            Assert.Equal(spk1.PeakDrc.MinThreshold, spk1.PeakDrc.Thrd);
        }
    }
}
