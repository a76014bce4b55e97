using DevOperate;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The FIR tile of the home screen on the device it builds. The tile holds its channel's bypass
    /// block (a WPF type), so it is followed through its code: it shows the order of the FIR setting
    /// it looks up under its channel's key.
    /// </summary>
    public class FirTileTests : HomeDeviceTest
    {
        [Fact]
        public void TheFirTileFindsItsChannelsTapCount()
        {
            FIRParam fir = Mess.Get_FIRParam_For_Dict_Type(Enum_Channel_Type.In)[TileKey("GainProcessView", "IN|2")];

            Assert.Equal("512", fir.Order.ToString());
        }
    }
}
