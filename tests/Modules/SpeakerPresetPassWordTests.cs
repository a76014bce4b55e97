/*
 * Checks that the speaker preset's password dialog enables and accepts OK only when the typed text
 * equals the password passed in the "password" parameter.
 */
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The speaker preset's password dialog lets OK through only with the preset's password.
    /// </summary>
    public class SpeakerPresetPassWordTests
    {
        [Fact]
        public void OnlyTheRightPasswordClosesTheDialog()
        {
            var vm = new SpeakerPresetPassWordViewModel();
            IDialogResult closed = null;
            vm.RequestClose += r => closed = r;
            vm.OnDialogOpened(new DialogParameters { { "password", "1234" } });
            Assert.False(vm.IsOKEnabled);

            // A partial password keeps OK disabled and shows a tip, and clicking OK anyway does
            // not close the dialog.
            vm.PassWord = "12";
            Assert.False(vm.IsOKEnabled);
            Assert.NotEmpty(vm.Tips);
            vm.OKClick(null);
            Assert.Null(closed);

            vm.PassWord = "1234";
            Assert.True(vm.IsOKEnabled);
            Assert.Empty(vm.Tips);
            vm.OKClick(null);
            Assert.Equal(ButtonResult.OK, closed.Result);
        }
    }
}
