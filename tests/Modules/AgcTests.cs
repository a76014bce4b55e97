using DevOperate;
using System.IO;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The AGC panel on the device the home screen builds: a target typed is kept within the range
    /// the parameter file gives the block (with no range it was held at 0).
    /// </summary>
    public class AgcTests : HomeDeviceTest
    {
        /// <summary>A target typed; the send that follows serialises the block, whose chart type needs
        /// PresentationCore, which a host without WPF lacks.</summary>
        private static void Type(System.Action typed)
        {
            try { typed(); }
            catch (FileNotFoundException) { }
        }

        [Fact]
        public void ATypedTargetIsKeptWithinTheBlocksRange()
        {
            var panel = new Calvonia.Modules.ViewModels.AGCViewModel("AGC" + TileKey("GainProcessView", "IN|2"), Enum_Channel_Type.In);
            Type(() => panel.TargetThrd = -20);
            Assert.Equal(-20f, Mess.AGCList["In2"].AGC.TargetThrd);
            Type(() => panel.TargetThrd = 6);
            Assert.Equal(0f, Mess.AGCList["In2"].AGC.TargetThrd);
        }
    }
}
