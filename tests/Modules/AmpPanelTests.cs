using Charts;
using DevOperate;
using DeviceStandIn;
using Mconsole.Commom;
using Mconsole.Commom.Params;
using DevOperate.Interfaces;
using Mconsole.Modules.Models.Helper;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.ViewModels.AL;
using Mconsole.Modules.Fun;
using Calvonia.Modules.Models.Home;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The amplifier's bar panels on the amplifier the program builds (its shipped definition, the
    /// home screen opened for it), against the stand-in answering the amplifier's product id. The
    /// chart panels (AL*View) keep their logic in code-behind (WPF), so their first layer that runs
    /// here, SoundControl, is driven as the panel drives it.
    /// </summary>
    public class AmpHomePanelTests : HomeDeviceTest
    {
        public AmpHomePanelTests() : base("Rs485/AMP.json")
        {
        }

        byte[] Wait(Func<byte[]> kept)
        {
            byte[] got = null;
            for (int i = 0; i < 100 && (got = kept()) == null; i++)
                Thread.Sleep(50);
            Assert.NotNull(got);
            return got;
        }

        [Fact]
        public void LimiterChartMoveSendsTheBarsChannelOnce()
        {
            // The limiter bar's panel opens on the channel key HomeView hands it; its chart spans the
            // block's thresholds with their sign flipped along Y (the lowest at the bottom), so a drag
            // to Y = 100 of its 200 is Y = 49, which the panel sends as the threshold -49 dB.
            FunctionViewModel bar = _home.FunctionList.First(b => b.ViewName == "ALLimiterView");
            string key = DataHandle.GetOutputKey(Mconsole.Modules.Fun.Global.keylist, bar.ChannelType);
            PeakDrc range = Mess.ClipList[key].PeakDrc;
            double y = DrcRange.Value(200 - 100, 200, -range.MinThreshold, -range.MaxThreshold);
            SoundControl.SetInstance(key, bar.ChannelType);
            SoundControl.Instance().SetDbLimiter((int)SoundControl.Instance().GetStudio(), SoundControl.Instance().GetChannel(), (float)(y * -1));

            ushort module = Mess.ClipList[key].DevModule.Index;
            byte[] kept = Wait(() => _device.Blocks.TryGetValue((CFunIndex.FUN_LIMITER_SET, module), out byte[] b) ? b : null);
            Assert.Equal(-49f, BitConverter.ToSingle(kept, 4));
            Assert.Equal(1, _device.SetCount[CFunIndex.FUN_LIMITER_SET]);
        }

        [Fact]
        public void LimitsReadFromTheDeviceGoBackChangedAsTheModeList()
        {
            // The device's mode list: two entries, the second bridge-mode parallel.
            byte[] list = new byte[40];
            list[0] = 2;
            list[20] = 1;
            list[21] = 1;
            _device.Kept[CFunIndex.AMP_V_I_P] = list;

            Assert.Contains(_home.FunctionList, b => b.ViewName == "AMPInfoView");
            AMPInfoViewModel panel = new AMPInfoViewModel();
            Assert.True(Wait(() => panel.LimitVisible));
            Assert.Equal(2, panel.LimitList.Count);
            _device.Kept.TryRemove(CFunIndex.AMP_V_I_P, out _);
            panel.LimitList[1].AMP_V_I_P_Upper.Voltage_Upper = 70.5f;
            panel.LimitChangedCommand.Execute(panel.LimitList[1]);

            byte[] kept = Wait(() => _device.Kept.TryGetValue(CFunIndex.AMP_V_I_P, out byte[] b) ? b : null);
            Assert.Equal(40, kept.Length);
            Assert.Equal(1, kept[20]);
            Assert.Equal(1, kept[21]);
            Assert.Equal(70.5f, BitConverter.ToSingle(kept, 28));
        }

        [Fact]
        public void TypedMainGainReachesTheDevice()
        {
            // The main gain bar's panel, as its view edits it: the box bound to the gain, the command
            // run when it loses focus.
            Assert.Contains(_home.FunctionList, b => b.ViewName == "AL.ALMainGainView");
            ALMainGainViewModel panel = new ALMainGainViewModel();
            panel.GainValue.Gain.Value = -6.5f;
            panel.ValueChangedCommand.Execute("-6.5");

            byte[] kept = Wait(() => _device.Kept.TryGetValue(CFunIndex.AMP_DEVICE_GAIN, out byte[] b) ? b : null);
            Assert.Equal(-6.5f, BitConverter.ToSingle(kept, 0));
        }
    }
}
