using DevOperate;
using Mconsole.Commom.ConfigHelper;
using Mconsole.Modules.ViewModels;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The FIR tile of the home screen on the device it builds. The tile holds its channel's bypass
    /// block (a WPF type), so it is followed through its code: it shows the order of the FIR setting
    /// it looks up under its own channel's key.
    /// </summary>
    public class FirTileTests : HomeDeviceTest
    {
        [Fact]
        public void TheFirTileFindsItsChannelsTapCount()
        {
            // The second tile of the FIR row, on the channel type and channel the home screen gives
            // it (its constructor reaches WPF, so it is made without it).
            var row = MconsoleConfigHelper.Instance.GetDeviceProcesss((int)_device.ProductID).Single(r => r.view_path == "FIRProcessView");
            var tile = (FIRProcessViewModel)RuntimeHelpers.GetUninitializedObject(typeof(FIRProcessViewModel));
            tile.ChannelType = Enum.Parse<Enum_Channel_Type>(row.process_name);
            tile.Channel = "2";
            FIRParam fir = Mess.Get_FIRParam_For_Dict_Type(tile.ChannelType)[tile.PanelKey];

            Assert.Equal("In2", tile.PanelKey);
            Assert.Equal("512", fir.Order.ToString());
        }
    }
}
