using DevOperate;
using Mconsole.Modules.ViewModels;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The base every function panel rests on, on the device the home screen builds: the device it
    /// works on and its close button (the output bar's panel, the one a close callback is handed).
    /// Nothing in this version raises a device channel pick (DevMess.Events is set by nothing), so
    /// the base's pick handler is followed through the code only.
    /// </summary>
    public class FunctionPanelBaseTests : HomeDeviceTest
    {
        [Fact]
        public void APanelWorksOnTheDeviceShownAndClosesByItsButton()
        {
            int closed = 0;
            OutPutViewModel panel = new OutPutViewModel(() => closed++);
            Assert.Same(Mess, panel.CurMess);
            Assert.Same(CSysMess.CurDevRel, panel.CurDevRel);
            Assert.Equal(Mess.Gain_Out_List.Keys, panel.OutPutList.Select(r => r.Channal));

            panel.CloseCommand.Execute();
            Assert.Equal(1, closed);
        }
    }
}
