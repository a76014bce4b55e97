using Calvonia.Modules.Commons;
using Calvonia.Modules.ViewModels;
using DevOperate;
using Mconsole.Modules.Framework;
using Mconsole.Modules.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>The home screen's matrix lines and mask lines, drawn from the device's mixer.</summary>
    public class MatrixLinesTests : LinkedPanelTest
    {
        static Dictionary<string, ProChanel_Name_Set> Names(params string[] names) =>
            names.ToDictionary(n => n, n => new ProChanel_Name_Set { Chanel_Name_Set = new Chanel_Name_Set { NameText = n } });

        [Fact]
        public void LinesShowWhichInputsAreRoutedAndFollowAClear()
        {
            // Two inputs by two outputs; only input 1 to output 2 is routed; mask slot 1 is on.
            Dictionary<string, ProMixer> points = Enumerable.Range(0, 4).ToDictionary(n => "M" + n, n =>
                new ProMixer { DevModule = new DevModule { Index = (ushort)n }, Mixer = new Mixer { Mute = (byte)(n == 1 ? 0 : 1) } });
            CSysMess.CurMess = new DevMess
            {
                DevGuid = "dsp", MixerList = points, In_ChannelNames = Names("Mic1", "Mic2"), Out_ChannelNames = Names("Spk1", "Spk2"),
                MixerMaskList = new Dictionary<string, ProMixerMask> { ["M"] = new ProMixerMask { Mask = new MixerMask { Mark = new byte[] { 1, 0 } } } },
            };

            MatrixLinesViewModel lines = new MatrixLinesViewModel();
            Assert.Equal(new[] { "", "Mute" }, lines.Lines.Select(l => l.Title));
            MatrixMaskLinesViewModel mask = new MatrixMaskLinesViewModel();
            Assert.Equal(new[] { "3", "4" }, mask.Lines.Select(l => l.MixChaage)); // the outputs numbered on after the inputs
            // Output 1 has no input (drawn muted, shown); output 2 has one, and shows only while its mask slot is on.
            Assert.Equal(new[] { true, false }, mask.Lines.Select(l => l.IsVisible));

            CalvoniaDevice.DataControl.ClearMixer("dsp");
            Assert.Equal(new[] { "Mute", "Mute" }, lines.Lines.Select(l => l.Title));
        }

        [Fact]
        public void AClickOnTheLinesAsksForTheirPanelAsATileDoes()
        {
            CSysMess.CurMess = new DevMess { DevGuid = "dsp", MixerList = new Dictionary<string, ProMixer> { ["M0"] = new ProMixer { DevModule = new DevModule(), Mixer = new Mixer() } }, In_ChannelNames = Names("Mic1"), Out_ChannelNames = Names("Spk1"),
                MixerMaskList = new Dictionary<string, ProMixerMask> { ["M"] = new ProMixerMask { Mask = new MixerMask { Mark = new byte[] { 1 } } } } };
            MatrixLinesViewModel lines = new MatrixLinesViewModel();
            MatrixMaskLinesViewModel mask = new MatrixMaskLinesViewModel();
            List<MessageEventArgs> asked = new List<MessageEventArgs>();
            Action<MessageEventArgs> handler = asked.Add;
            MessageEvents.MessageEvent += handler;
            try { lines.ClickCommand.Execute(); mask.ClickCommand.Execute(); }
            finally { MessageEvents.MessageEvent -= handler; }

            Assert.All(asked, a => Assert.Equal(new[] { ConstMessage.MsgViewPop }, a.Message));
            Assert.Equal(new[] { nameof(Mconsole.Modules.Views.In_Out_MatrixMixView), nameof(Mconsole.Modules.Views.MixerMaskView) },
                asked.Select(a => Assert.IsAssignableFrom<ProcessViewModelBase>(a.Param).PanelName));
        }
    }
}
