/*
 * Opens the port settings dialog, picks an RS232 rate and checks that OK writes it into the static
 * CSysMess.BaudRate.
 */
using DevOperate;
using Mconsole.Modules.ViewModels.Wins;
using Prism.Services.Dialogs;
using Xunit;

namespace Mconsole.Tests.Modules
{
    public class AdminDialogTests
    {
        /// <summary>The port dialog's one effect: the program's serial rate, which the raw-frame page sends at.</summary>
        [Fact]
        public void PortDialogSetsTheProgramsSerialRate()
        {
            // BaudRate is static for the whole process, so the old value is kept and put back in
            // the finally block.
            int rate = CSysMess.BaudRate;
            var vm = new PortSettingViewModel();
            vm.OnDialogOpened(new DialogParameters { { "RS232", 2 }, { "RS485", 4 } });
            // The entry at position 3 in the RS232 list is the one this test expects to be 57600.
            vm.SelectValue232 = vm.Baud232List[3].Value;
            try
            {
                // The rate is applied only by OK, not when the selection changes.
                vm.OKClick(new DialogParameters());
                Assert.Equal(57600, CSysMess.BaudRate);
            }
            finally
            {
                CSysMess.BaudRate = rate;
            }
        }
    }
}
