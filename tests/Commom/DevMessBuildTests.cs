using System.Collections.Generic;
using System.Linq;
using DevOperate;
using Mconsole.Commom.Helper;
using Xunit;

namespace Mconsole.Tests.Commom
{
    /// <summary>
    /// A device's DevMess built from its module rows (as the home screen does when it opens the
    /// device): the lists the panels read, keyed as they read them, with the param rows' defaults.
    /// </summary>
    public class DevMessBuildTests
    {
        private static ModIndexModel Row(ushort index, string module, string type, string channel) =>
            new ModIndexModel { proid = 9001, mdindex = index, module = module, channeltype = type, channel = channel, enable = "1" };

        [Fact]
        public void ModuleRowsBecomeThePanelsBlocks_OncePerChannel()
        {
            CSysMess.ParamsMap[9001] = new List<ParamModel>
            {
                new ParamModel { proid = 9001, module = "Gain", parmname = "gain", chntype = "Input", defvalue = "-6" },
                new ParamModel { proid = 9001, module = "PEQ", parmname = "freq", chntype = "", defvalue = "1000" },
            };
            var rows = new List<ModIndexModel>
            {
                Row(0, "Gain", "Input", "1"), Row(1, "Gain", "Input", "2"), Row(2, "Gain", "Output", "1"),
                Row(3, "PEQ", "Input", "1"), Row(4, "PEQ", "Input", "1"),
                Row(5, "NoiseGate", "Input", "1"), Row(6, "Limiter", "Output", "1"), Row(7, "Gain", "Input", "1"),
            };
            ProGain known = new ProGain { Gain = new Gain() };
            DevMess dm = new DevMess { Gain_Out_List = new Dictionary<string, ProGain> { ["Out1"] = known } };
            try
            {
                Assert.Same(dm, DevHelper.InlitDevMess(rows, new DevRelatedInfo { proid = 9001 }, dm));
                DevHelper.InlitDevMess(rows, new DevRelatedInfo { proid = 9001 }, dm);

                Assert.Equal(new[] { "In1", "In2" }, dm.Gain_In_List.Keys);
                Assert.Equal(-6f, dm.Gain_In_List["In1"].Gain.Value);
                Assert.Equal(1, dm.Gain_In_List["In2"].DevModule.Index);
                Assert.Same(known, Assert.Single(dm.Gain_Out_List).Value);
                ProPeq[] bands = Assert.Single(dm.Get_PEQ_For_Type(Enum_Channel_Type.In), p => p.Key == "In1").Value;
                Assert.Equal(new ushort[] { 3, 4 }, bands.Select(b => b.DevModule.Index));
                Assert.All(bands, b => Assert.Equal(1000f, b.Peq.Fc));
                Assert.NotNull(Assert.Single(dm.NoiseGateList, p => p.Key == "In1").Value.RmsDrc);
                Assert.NotNull(Assert.Single(dm.ClipList, p => p.Key == "Out1").Value.PeakDrc);
            }
            finally
            {
                CSysMess.ParamsMap.TryRemove(9001, out _);
            }
        }
    }
}
