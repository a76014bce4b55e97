using Mconsole.Modules.ViewModels.Wins;
using Prism.Services.Dialogs;
using Xunit;

namespace Mconsole.Tests.Modules
{
    public class AdminDialogTests
    {
        [Fact]
        public void PortDialogReturnsTheChosenPositionsThroughTheBase()
        {
            var vm = new PortSettingViewModel();
            IDialogResult result = null;
            ((IDialogAware)vm).RequestClose += r => result = r;
            vm.OnDialogOpened(new DialogParameters { { "RS232", 2 }, { "RS485", 4 } });
            vm.SelectValue485 = vm.Baud485List[1].Value;

            var dp = new DialogParameters { { "RS232", 0 } };
            vm.OKClick(dp);

            Assert.Equal(ButtonResult.OK, result.Result);
            var choice = result.Parameters.GetValue<IDialogParameters>("PortSetings");
            Assert.Equal(2, choice.GetValue<int>("RS232"));
            Assert.Equal(1, choice.GetValue<int>("RS485"));
        }
    }
}
