using DevOperate;
using Mconsole.Modules.ViewModels;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The networked-audio output tile of the device the home screen builds: a channel offers the
    /// processing routes of its half (keys 0-15 for channels up to 15, 16-31 above), and a change
    /// records each route on the channel's output source. Nothing in this version fills the route
    /// maps (Outputs.DanteMaps), so they are set here.
    /// </summary>
    public class DanteOutputTileTests : HomeDeviceTest
    {
        [Fact]
        public void ChannelOffersItsHalfAndRecordsItsRoutes()
        {
            string dsp = CSysMess.CurDevRel.guid;
            Outputs.DanteMaps.Clear();
            Outputs.DanteMaps["3"] = new DanteMap { IsProcessing = true, Device = dsp, HPTx = "4" };
            Outputs.DanteMaps["5"] = new DanteMap { IsProcessing = false, Device = dsp, HPTx = "6" };
            Outputs.DanteMaps["20"] = new DanteMap { IsProcessing = true, Device = dsp, HPTx = "7" };
            try
            {
                var tile = (OutputSettingDanteProcessViewModel)Tile("OutputSettingDanteProcessView", "OUT|2");
                Assert.Equal(new[] { "3" }, tile.Dante.Keys);

                tile.Name = "changed";
                UpStreamModel route = Assert.Single(Mess.Final_Output_Sel["Out2"].Source.FromOutputSettingDante);
                Assert.Equal(dsp + ".OHSource3", route.Source);
                Assert.Equal(4, route.Value);
                Assert.Empty(Mess.Final_Output_Sel["Out1"].Source.FromOutputSettingDante);
            }
            finally
            {
                Outputs.DanteMaps.Clear();
                DanteDevice.All.Clear();
            }
        }

        [Fact]
        public void RouteFromAnotherDeviceWithoutItsSensingParameterIsStillRecorded()
        {
            Outputs.DanteMaps.Clear();
            // An output with no device set records no route.
            Outputs.DanteMaps["2"] = new DanteMap { IsProcessing = true, Device = "", SensingIndex = "9", HPTx = "1" };
            Outputs.DanteMaps["4"] = new DanteMap { IsProcessing = true, Device = "other", SensingIndex = "9", HPTx = "3" };
            DanteDevice.All.Add(new DanteDevice { Instant = "other" });
            try
            {
                var tile = (OutputSettingDanteProcessViewModel)Tile("OutputSettingDanteProcessView", "OUT|2");

                tile.Name = "changed";
                UpStreamModel route = Assert.Single(Mess.Final_Output_Sel["Out2"].Source.FromOutputSettingDante);
                Assert.Equal("other.OHSource4", route.Source);
                Assert.Null(tile.Dante["4"].Display_Chann);
            }
            finally
            {
                Outputs.DanteMaps.Clear();
                DanteDevice.All.Clear();
            }
        }
    }
}
