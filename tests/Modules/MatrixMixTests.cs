using Calvonia.Modules.ViewModels;
using DevOperate;
using DeviceStandIn;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The matrix panels (input/output matrix, output mask) against the device stand-in on loopback.
    /// </summary>
    public class MatrixMixTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();

        public MatrixMixTests()
        {
            _device.Start(0, 0, 0);
            DevOperateRelevantMethod.DevicePort = _device.TcpPort;
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            CSysMess.CurDevRel = new DevRelatedInfo { ip = "127.0.0.1", guid = "dsp", proid = _device.ProductID, addr = _device.DevAddr };
        }

        byte[] Kept(Func<byte[], bool> done)
        {
            byte[] kept = null;
            for (int i = 0; i < 100 && !(_device.Kept.TryGetValue(CFunIndex.FUN_MIXER_MASK_SET, out kept) && done(kept)); i++)
                Thread.Sleep(50);
            return kept;
        }

        public void Dispose()
        {
            CSysMess.CurDevRel = null;
            CSysMess.CurMess = null;
            DevOperateRelevantMethod.Instance.Dispose();
            _device.Dispose();
        }

        static Dictionary<string, ProChanel_Name_Set> Names(params string[] names) =>
            names.ToDictionary(n => n, n => new ProChanel_Name_Set { Chanel_Name_Set = new Chanel_Name_Set { NameText = n } });

        [Fact]
        public void CrosspointsShowTheDeviceStateAndClearReachesTheDevice()
        {
            // Two inputs by two outputs; only input 1 to output 2 (crosspoint 1) is routed.
            Dictionary<string, ProMixer> points = Enumerable.Range(0, 4).ToDictionary(n => "M" + n, n =>
                new ProMixer { DevModule = new DevModule { Index = (ushort)(10 + n) }, Mixer = new Mixer { Gain = -6, Mute = (byte)(n == 1 ? 0 : 1) } });
            CSysMess.CurMess = new DevMess { DevGuid = "dsp", MixerList = points, In_ChannelNames = Names("Mic1", "Mic2"), Out_ChannelNames = Names("Spk1", "Spk2") };

            In_Out_MatrixMixViewModel panel = new In_Out_MatrixMixViewModel();
            Assert.Equal(new[] { "Off", "On", "Off", "Off" }, panel.In_MatrixMixList.SelectMany(r => r.MixerChannelCollection).Select(c => c.Mute));
            Assert.Equal(new[] { "Mic1", "Mic2" }, panel.In_MatrixMixList.Select(r => r.Title));
            Assert.Equal(new[] { "Spk1", "Spk2" }, panel.Out_ColumnTitleList.Select(t => t.Title));

            panel.ClearCommand.Execute();

            Assert.All(points.Values, p => Assert.Equal(1, p.Mixer.Mute));
            byte[] kept = null;
            for (int i = 0; i < 100 && !(_device.Kept.TryGetValue(CFunIndex.FUN_MIXER_SET, out kept) && BitConverter.ToUInt16(kept, 0) == 13); i++)
                Thread.Sleep(50);
            Assert.Equal(13, BitConverter.ToUInt16(kept, 0));
            Assert.Equal(-6f, BitConverter.ToSingle(kept, 4));
            Assert.Equal(1, kept[8]);
        }

        [Fact]
        public void MaskSlotsShowTheDeviceMaskAndAClickSendsIt()
        {
            ProMixerMask mask = new ProMixerMask { Mask = new MixerMask { Mark = new byte[] { 0, 1, 0, 0 } } };
            CSysMess.CurMess = new DevMess { DevGuid = "dsp-mask", MixerList = new Dictionary<string, ProMixer>(), MixerMaskList = new Dictionary<string, ProMixerMask> { ["M"] = mask } };

            MixerMaskViewModel panel = new MixerMaskViewModel();
            Assert.Equal(new[] { "Off", "On", "Off", "Off" }, panel.MixerList.Select(m => m.Mute));

            panel.MuteCommand.Execute(panel.MixerList[2]);
            Assert.Equal(new byte[] { 0, 1, 1, 0 }, Kept(k => k[2] == 1).Take(4));

            panel.ClearCommand.Execute();
            Assert.All(panel.MixerList, m => Assert.Equal("Off", m.Mute));
            Assert.Equal(new byte[4], Kept(k => k[1] == 0).Take(4));

            // The device read again (same device, new mask block): a new panel shows the new mask.
            CSysMess.CurMess = new DevMess { DevGuid = "dsp-mask", MixerList = new Dictionary<string, ProMixer>(), MixerMaskList = new Dictionary<string, ProMixerMask> { ["M"] = new ProMixerMask { Mask = new MixerMask { Mark = new byte[] { 1, 0 } } } } };
            Assert.Equal(new[] { "On", "Off" }, new MixerMaskViewModel().MixerList.Select(m => m.Mute));
        }
    }
}
