using Mconsole.Commom.EventAggregators;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Services.Dialogs;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The name dialog: a taken or ill-formed name keeps OK off; a free one is handed back.
    /// </summary>
    public class InputNameTests
    {
        [Fact]
        public void RenameRefusesTakenAndIllegalNamesAndReturnsAFreeOne()
        {
            EventAggregator events = new EventAggregator();
            IDialogResult returned = null;
            events.GetEvent<PopRequestEvent>().Subscribe(r => returned = r);
            InputNameViewModel dialog = new InputNameViewModel(events);
            dialog.OnDialogOpened(new DialogParameters { { "Type", "rename" }, { "OldName", "Old" }, { "Names", new[] { "Old", "Taken" } } });

            dialog.Name = "Taken";
            Assert.False(dialog.OKBtnEnable);
            dialog.Name = "bad name!";
            Assert.False(dialog.OKBtnEnable);
            dialog.Name = "Stage_Left_Main_Mix";
            Assert.True(dialog.OKBtnEnable);
            Assert.Equal("Stage_Left_Main_", dialog.Name);

            dialog.OKClick();
            Assert.Equal("Stage_Left_Main_", returned.Parameters.GetValue<string>("name"));
        }
    }
}
