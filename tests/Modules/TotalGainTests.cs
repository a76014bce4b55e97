/*
 * Checks the total gain panel's input functions. Executing the mute-all function opens the
 * SetTotalView dialog through a recording dialog service, and the test then opens a
 * SetTotalViewModel by hand with the recorded parameters. Switching the model sends a gain frame
 * for every input while the dialog is open, and nothing more once it has closed.
 */
using DevOperate;
using Mconsole.Modules;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The total gain panel on the device the home screen builds: the channel functions the start
    /// stores, each opening the total settings of its side, whose switches go to the device.
    /// </summary>
    public class TotalGainTests : HomeDeviceTest
    {
        /// <summary>
        /// Shared with the Dialogs instance, which appends each dialog name and its parameters
        /// here.
        /// </summary>
        private readonly List<(string Name, IDialogParameters Parameters)> _shown = new List<(string, IDialogParameters)>();

        [Fact]
        public void AnInputSwitchSendsTheBlockOfEachInputUntilTheDialogCloses()
        {
            TotalGainViewModel panel = new TotalGainViewModel(new Dialogs(_shown));
            Assert.True(panel.ShowIn);
            // Picks the input function whose module is named MuteAll.
            ChannelFunction mute = panel.InFunList.Single(f => f.MyChannelFunction.module == nameof(TotalBypass.MuteAll)).MyChannelFunction;
            panel.In_FunctionCommand.Execute(mute);

            Assert.Equal(NameList.SetTotalView, _shown.Single().Name);
            SetTotalViewModel dialog = new SetTotalViewModel();
            dialog.OnDialogOpened(_shown.Single().Parameters);
            // The dialog edits the shared In_TotalBypas object itself.
            Assert.Same(Mess.In_TotalBypas, dialog.Model);
            Assert.False(dialog.Model.MuteAll);
            dialog.Model.MuteAll = true;

            foreach (string channel in new[] { "In1", "In2" })
            {
                // Any kept frame counts here; the mute byte is checked on the next line.
                byte[] kept = Kept(CFunIndex.FUN_GAIN_SET, Mess.Gain_In_List[channel], k => true);
                Assert.Equal(1, kept[8]); // the gain's mute, after its module index and value
            }
            // Muting all inputs leaves the outputs unmuted.
            Assert.Equal(0, Mess.Gain_Out_List["Out1"].Gain.Mute);
            dialog.OnDialogClosed();
            // This switch comes after OnDialogClosed, so it must send nothing, and the count stays
            // at the two input frames.
            dialog.Model.MuteAll = false;
            Assert.Equal(2, Frames(CFunIndex.FUN_GAIN_SET));
        }

        class Dialogs : IDialogService
        {
            readonly List<(string, IDialogParameters)> _shown;
            public Dialogs(List<(string, IDialogParameters)> shown) => _shown = shown;
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            /// <summary>
            /// Only records the dialog and never calls the callback.
            /// </summary>
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback) => _shown.Add((name, parameters));
        }
    }
}
