using DevOperate;
using Mconsole.Modules.ViewModels;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The base every function panel rests on: the device it works on, the channel picked for its
    /// type, its close and maximize buttons.
    /// </summary>
    public class FunctionPanelBaseTests
    {
        class Panel : FunctionViewModelBase
        {
            public string Picked;
            protected override void DevSelectChannelEvent(string channel) => Picked = channel;
        }

        [Fact]
        public void PanelFollowsItsDeviceChannelPickAndButtons()
        {
            var mess = new DevMess { Events = new DevMessEventModel() };
            CSysMess.CurMess = mess;
            try
            {
                var panel = new Panel { ChannelType = Enum_Channel_Type.Out };
                Assert.Same(mess, panel.CurMess);

                mess.Events.SelectChannelInvoke("In1", Enum_Channel_Type.In);
                Assert.Null(panel.Picked);
                mess.Events.SelectChannelInvoke("Out2", Enum_Channel_Type.Out);
                Assert.Equal("Out2", panel.Picked);

                int closed = 0, maxed = 0;
                panel.RegisterClose(() => closed++, () => maxed++);
                panel.CloseCommand.Execute();
                panel.MaxCommand.Execute();
                Assert.Equal((1, 1), (closed, maxed));
            }
            finally
            {
                CSysMess.CurMess = null;
            }
        }
    }
}
