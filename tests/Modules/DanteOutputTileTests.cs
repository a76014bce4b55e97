using DevOperate;
using Mconsole.Modules.ViewModels;
using System.Collections.Generic;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The networked-audio output tile: a channel offers the processing routes of its half
    /// (keys 0-15 for channels up to 15, 16-31 above), and a change records each route on the
    /// channel's output source.
    /// </summary>
    public class DanteOutputTileTests
    {
        [Fact]
        public void ChannelOffersItsHalfAndRecordsItsRoutes()
        {
            Source source = new Source();
            CSysMess.CurDevRel = new DevRelatedInfo { guid = "dsp" };
            CSysMess.CurMess = new DevMess { Final_Output_Sel = new Dictionary<string, ProSource> { ["Out2"] = new ProSource { Source = source } } };
            Outputs.DanteMaps.Clear();
            Outputs.DanteMaps["3"] = new DanteMap { IsProcessing = true, Device = "dsp", HPTx = "4" };
            Outputs.DanteMaps["5"] = new DanteMap { IsProcessing = false, Device = "dsp", HPTx = "6" };
            Outputs.DanteMaps["20"] = new DanteMap { IsProcessing = true, Device = "dsp", HPTx = "7" };
            try
            {
                OutputSettingDanteProcessViewModel tile = new OutputSettingDanteProcessViewModel();
                tile.ReInit("Dante", "2", Enum_Channel_Type.Out);
                Assert.Equal(new[] { "3" }, tile.Dante.Keys);

                tile.Name = "changed";
                UpStreamModel route = Assert.Single(source.FromOutputSettingDante);
                Assert.Equal("dsp.OHSource3", route.Source);
                Assert.Equal(4, route.Value);
            }
            finally
            {
                Outputs.DanteMaps.Clear();
                DanteDevice.All.Clear();
                CSysMess.CurDevRel = null;
                CSysMess.CurMess = null;
            }
        }
    }
}
