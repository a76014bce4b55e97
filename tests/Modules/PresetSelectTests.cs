/*
 * Opens the preset slot dialog for saving over a 28-byte slot table with only its first byte set.
 * Once the list fills, it checks that OK on entry 1 closes the dialog at once, while OK on entry 0
 * shows the confirmation and does not close.
 */
using Mconsole.Modules.ViewModels.FunctionModule.FunctionChildModule.SpeakerPreset;
using Prism.Services.Dialogs;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>The preset slot dialog saving over the opener's slot bytes (slot 1 holds a preset).</summary>
    public class PresetSelectTests
    {
        [Fact]
        public void SavingAsksBeforeOverwritingOnlyForASlotThatHoldsAPreset()
        {
            var dialog = new PresetSelectViewModel();
            int closed = 0;
            dialog.RequestClose += r => closed++;
            // The table has as many bytes as the list has entries, and only the byte for entry 0
            // is set.
            var id = new byte[28];
            id[0] = 1;
            dialog.OnDialogOpened(new DialogParameters { { "Id", id }, { "OperateType", "Saving" } });
            // The list can fill after OnDialogOpened returns, so the test waits up to five seconds
            // for all 28 entries.
            Assert.True(SpinWait.SpinUntil(() => dialog.PresetList?.Count == 28, 5000));

            // An empty slot saves straight away: RequestClose fires once and ShowDialog stays
            // false.
            dialog.SelectedCommand.Execute(dialog.PresetList[1]);
            dialog.OKCommand.Execute(null);
            Assert.False(dialog.ShowDialog);
            Assert.Equal(1, closed);

            // The slot that holds a preset turns ShowDialog on instead, so closed stays at 1.
            dialog.SelectedCommand.Execute(dialog.PresetList[0]);
            dialog.OKCommand.Execute(null);
            Assert.True(dialog.ShowDialog);
            Assert.Equal(1, closed);
        }
    }
}
