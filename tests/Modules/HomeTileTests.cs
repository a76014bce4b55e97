using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Modules;
using Mconsole.Modules.Framework;
using Mconsole.Modules.ViewModels;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The process tiles of the device home screen: a click asks the home screen for the tile's
    /// panel, and a tile follows the device's preset lock.
    /// </summary>
    public class HomeTileTests
    {
        [Fact]
        public async Task TileClickAsksForItsPanel()
        {
            var tile = new DEQProcessViewModel { WorkModeJob = new WorkModeModel(new ProWorkMode(), "1") };
            var asked = new TaskCompletionSource<MessageEventArgs>();
            Action<MessageEventArgs> handler = a => asked.TrySetResult(a);
            MessageEvents.MessageEvent += handler;
            try
            {
                tile.ClickCommand.Execute();
                var args = await asked.Task.WaitAsync(TimeSpan.FromSeconds(5));
                Assert.Equal(new[] { ConstMessage.MsgViewPop }, args.Message);
                Assert.Same(tile, args.Param);
            }
            finally
            {
                MessageEvents.MessageEvent -= handler;
            }
        }

        [Fact]
        public void TileOnALockedPresetReadsLocked()
        {
            CSysMess.CurMess = new DevMess { PresetLockParam = new ProPresetLockParam { PresetLockParam = new PresetLockParam { LockObject = 1 << (int)LockType.Input } } };
            try
            {
                var input = new DEQProcessViewModel { ChannelType = Enum_Channel_Type.In };
                var output = new DEQProcessViewModel { ChannelType = Enum_Channel_Type.Out };
                ProcessViewModelBase.ValueChangedInvoke(ConstSpeakerPreset.PadoateSpeaerPreset);
                Assert.True(input.Lock);
                Assert.False(output.Lock);
            }
            finally
            {
                CSysMess.CurMess = null;
            }
        }

        [Fact]
        public void TilesWhosePanelIsNamedOtherwiseOpenIt()
        {
            // The limiter tile's block has a WPF-typed bypass member: the rule is read off the tile
            // without running its constructor.
            var limit = (ProcessViewModelBase)RuntimeHelpers.GetUninitializedObject(typeof(LimitProcessViewModel));
            Assert.Equal(nameof(Mconsole.Modules.Views.LimiterView), limit.PanelName);
            Assert.Equal(nameof(Mconsole.Modules.Views.InPutView), new GainProcessViewModel { ChannelType = Enum_Channel_Type.In }.PanelName);
            Assert.Equal(nameof(Mconsole.Modules.Views.OutPutView), new GainProcessViewModel { ChannelType = Enum_Channel_Type.Out }.PanelName);
        }
    }
}
