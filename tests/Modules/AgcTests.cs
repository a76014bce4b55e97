using Charts;
using DevOperate;
using System.IO;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The AGC panel on the device the home screen builds: a chart move's target and a typed target
    /// are kept within the range the parameter file gives the block (with no range it was held at 0).
    /// </summary>
    public class AgcTests : HomeDeviceTest
    {
        /// <summary>A target set; the send that follows serialises the block, whose chart type needs
        /// PresentationCore, which a host without WPF lacks.</summary>
        private static void Type(System.Action typed)
        {
            try { typed(); }
            catch (FileNotFoundException) { }
        }

        [Fact]
        public void AChartMoveAndATypedTargetAreKeptWithinTheBlocksRange()
        {
            var panel = new Calvonia.Modules.ViewModels.AGCViewModel("AGC" + TileKey("GainProcessView", "IN|2"), Enum_Channel_Type.In);
            AGC agc = Mess.AGCList["In2"].AGC;
            // AGCView's chart spans the block's target range along Y (bottom to top): a drag to Y = 50
            // of its 200 is the target the view hands Chart_PointMoved (a WPF point), which sets TargetThrd.
            Type(() => panel.TargetThrd = (float)DrcRange.Value(200 - 50, 200, agc.MinTargetThrd, agc.MaxTargetThrd));
            Assert.Equal(-22.5f, agc.TargetThrd);
            Type(() => panel.TargetThrd = 6);
            Assert.Equal(0f, agc.TargetThrd);
        }
    }
}
