using Calvonia.Modules.Commons;
using Calvonia.Modules.ViewModels;
using DevOperate;
using Mconsole.Modules.Framework;
using Mconsole.Modules.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The home screen's matrix lines and mask lines, drawn from the mixer of the device the home
    /// screen builds (two inputs by two outputs, one two-slot mask). Values set on its blocks are the
    /// state the device holds.
    /// </summary>
    public class MatrixLinesTests : HomeDeviceTest
    {
        [Fact]
        public void LinesShowWhichInputsAreRoutedAndFollowAClear()
        {
            // Only input 1 to output 2 is routed; mask slot 1 is on.
            List<ProMixer> points = Mess.MixerList.Values.ToList();
            for (int n = 0; n < points.Count; n++) points[n].Mixer.Mute = (byte)(n == 1 ? 0 : 1);
            Mess.MixerMaskList.Values.Single().Mask.Mark = new byte[] { 1, 0 };

            MatrixLinesViewModel lines = new MatrixLinesViewModel();
            Assert.Equal(new[] { "", "Mute" }, lines.Lines.Select(l => l.Title));
            MatrixMaskLinesViewModel mask = new MatrixMaskLinesViewModel();
            Assert.Equal(new[] { "3", "4" }, mask.Lines.Select(l => l.MixChaage)); // the outputs numbered on after the inputs
            // Output 1 has no input (drawn muted, shown); output 2 has one, and shows only while its mask slot is on.
            Assert.Equal(new[] { true, false }, mask.Lines.Select(l => l.IsVisible));

            CalvoniaDevice.DataControl.ClearMixer(Mess.DevGuid);
            Assert.Equal(new[] { "Mute", "Mute" }, lines.Lines.Select(l => l.Title));
        }

        [Fact]
        public void LinesStillFollowAClearAfterAFirPanelCloses()
        {
            List<ProMixer> points = Mess.MixerList.Values.ToList();
            for (int n = 0; n < points.Count; n++) points[n].Mixer.Mute = (byte)(n == 1 ? 0 : 1);
            MatrixLinesViewModel lines = new MatrixLinesViewModel();
            Assert.Equal(new[] { "", "Mute" }, lines.Lines.Select(l => l.Title));
            // A FIR panel closed (its constructor reaches WPF, so it is made without it).
            ((FIRProcessViewModel)RuntimeHelpers.GetUninitializedObject(typeof(FIRProcessViewModel))).Dispose();

            CalvoniaDevice.DataControl.ClearMixer(Mess.DevGuid);
            Assert.Equal(new[] { "Mute", "Mute" }, lines.Lines.Select(l => l.Title));
        }

        [Fact]
        public void AMixerWithMoreInputsThanOutputsGetsOneMaskLinePerOutput()
        {
            // The device keeps one output: two inputs by one output.
            Mess.Out_ChannelNames.Remove(Mess.Out_ChannelNames.Keys.Last());

            MatrixMaskLinesViewModel mask = new MatrixMaskLinesViewModel();
            Assert.Equal(new[] { "3" }, mask.Lines.Select(l => l.MixChaage));
        }

        [Fact]
        public void AClickOnTheLinesAsksForTheirPanelAsATileDoes()
        {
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
