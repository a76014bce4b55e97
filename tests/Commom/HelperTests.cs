using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevOperat;
using DevOperate;
using Mconsole.Commom.Helper;
using Mconsole.Commom.Helper.AMP;
using Xunit;

namespace Mconsole.Tests.Commom
{
    public class HelperTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), $"amp_{Guid.NewGuid():N}.Am");

        public void Dispose()
        {
            File.Delete(_path);
        }

        private static ChanAMPInfo Channel(byte index, float gain)
        {
            var info = new ChanAMPInfo { Index = index, No = index, AMPGain = gain, DSPHiddenGain = 1.5f, Enable = 1, SensitivityValue = new[] { 1, 0, 1 }, Sensitivity = new SensitivityModel[3] };
            info.SetDevName("CH" + index);
            var bridge = info.Impedances.First(p => p.UType == Enum_MaxUIType.Bridge);
            bridge.ImpedanceLimit = 8;
            bridge.PowerUpper = 200;
            bridge.VoltageUpper = 40;
            bridge.CurrentUpper = 5;
            bridge.IsSelect = 1;
            return info;
        }

        [Fact]
        public void Export_ThenImport_GivesBackTheChannelValues()
        {
            Assert.True(ChannelAMPFileHelper.ChannelAMPDataExport(null, new List<ChanAMPInfo> { Channel(0, 26), Channel(1, 32) }, _path));
            var device = new List<ChanAMPInfo> { new ChanAMPInfo { Index = 1 }, new ChanAMPInfo { Index = 0 } };

            ChannelAMPFileHelper.ChannelAMPDataImport(null, device, _path);

            Assert.Equal(32, device[0].AMPGain);
            Assert.Equal(26, device[1].AMPGain);
            Assert.Equal("CH1", device[0].NameText);
            Assert.Equal(200, device[0].Impedances.First(p => p.UType == Enum_MaxUIType.Bridge).PowerUpper);
        }

        [Fact]
        public void ExportV2_ThenImportV2_GivesBackSensitivityBitsAndLoadModes()
        {
            Assert.True(ChannelAMPFileHelper.ChannelAMPDataExport_V2(null, new List<ChanAMPInfo> { Channel(2, 29) }, _path));

            var info = Assert.Single(ChannelAMPFileHelper.ChannelAMPDataImport_V2(null, _path));

            Assert.Equal(2, info.Index);
            Assert.Equal(29, info.AMPGain);
            Assert.Equal(new[] { 1, 0, 1 }, info.SensitivityValue);
            var bridge = info.Impedances.First(p => p.UType == Enum_MaxUIType.Bridge);
            Assert.Equal((8f, 200f, 40f, 5f, (byte)1), (bridge.ImpedanceLimit, bridge.PowerUpper, bridge.VoltageUpper, bridge.CurrentUpper, bridge.IsSelect));
            Assert.Equal(PowerCovertHeper.VeltageTodBu(40), bridge.dBu, 3);
        }

        [Fact]
        public void PeqLine_DrawsTheActiveBandAndLeavesBypassedBandsFlat()
        {
            var peqs = Enumerable.Range(0, 16).Select(i => new ProPeq { Peq = new global::DevOperate.Peq { Fc = 100 * (i + 1), Gain = 12, Q = 1, Type = 0, Bypass = 1 } }).ToArray();
            peqs[9].Peq.Bypass = 0;

            var line = PeqLineHelper.MakePeqLine(peqs, null, null, 48000, 200);

            int top = Array.IndexOf(line.Item2, line.Item2.Max());
            Assert.Equal(12, line.Item2[top], 1);
            Assert.InRange(line.Item1[top], 900, 1100);
            Assert.InRange(PeqLineHelper.MakePeqLine(peqs, null, null, 48000, 200, true).Item2.Max(), -0.01, 0.01);
        }
    }
}
