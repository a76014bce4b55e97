/*
 * DevHelper.InlitDevMess turns a product's ModIndexModel rows into the DevMess block lists, keyed
 * by channel name ("In1", "Out1"). It fills each block with the defaults of the ParamModel rows
 * that the static CSysMess.ParamsMap holds for that proid. ParamsMap is shared by the whole
 * process, so each test registers its product's params first and removes them in a finally block.
 * The first test builds from hand-written rows. The second builds from the DSP_Module.json and
 * DSP_Param.json definitions under Device/Ethernet beside the test binaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevOperate;
using Mconsole.Commom.Helper;
using Newtonsoft.Json;
using Xunit;

namespace Mconsole.Tests.Commom
{
    /// <summary>
    /// A device's DevMess built from its module rows (as the home screen does when it opens the
    /// device): the lists the panels read, keyed as they read them, with the param rows' defaults.
    /// </summary>
    public class DevMessBuildTests
    {
        /// <summary>
        /// Every row belongs to product 9001 and is enabled. mdindex becomes the block's
        /// DevModule.Index, and channeltype with channel gives the key: Input with "1" gives "In1",
        /// Output with "1" gives "Out1".
        /// </summary>
        private static ModIndexModel Row(ushort index, string module, string type, string channel) =>
            new ModIndexModel { proid = 9001, mdindex = index, module = module, channeltype = type, channel = channel, enable = "1" };

        [Fact]
        public void ModuleRowsBecomeThePanelsBlocks_OncePerChannel()
        {
            // The Gain default applies only to Input channels and is the string "-6". The PEQ
            // default has an empty chntype and still reaches the input PEQ bands.
            CSysMess.ParamsMap[9001] = new List<ParamModel>
            {
                new ParamModel { proid = 9001, module = "Gain", parmname = "gain", chntype = "Input", defvalue = "-6" },
                new ParamModel { proid = 9001, module = "PEQ", parmname = "freq", chntype = "", defvalue = "1000" },
            };
            // The rows hold two input gains and an output gain for an Out1 that dm already has.
            // They also hold two PEQ rows on In1, a noise gate, a limiter, and a second Gain row
            // for In1 at index 7, which must not add a key.
            var rows = new List<ModIndexModel>
            {
                Row(0, "Gain", "Input", "1"), Row(1, "Gain", "Input", "2"), Row(2, "Gain", "Output", "1"),
                Row(3, "PEQ", "Input", "1"), Row(4, "PEQ", "Input", "1"),
                Row(5, "NoiseGate", "Input", "1"), Row(6, "Limiter", "Output", "1"), Row(7, "Gain", "Input", "1"),
            };
            // The existing Out1 block must survive the build as this same instance, which the
            // Assert.Same on Gain_Out_List checks.
            ProGain known = new ProGain { Gain = new Gain() };
            DevMess dm = new DevMess { Gain_Out_List = new Dictionary<string, ProGain> { ["Out1"] = known } };
            try
            {
                // InlitDevMess returns the DevMess it was given, not a new one. Running it a
                // second time on the same rows must not duplicate any entry.
                Assert.Same(dm, DevHelper.InlitDevMess(rows, new DevRelatedInfo { proid = 9001 }, dm));
                DevHelper.InlitDevMess(rows, new DevRelatedInfo { proid = 9001 }, dm);

                Assert.Equal(new[] { "In1", "In2" }, dm.Gain_In_List.Keys);
                // The default string "-6" ends up as the float -6 in the block.
                Assert.Equal(-6f, dm.Gain_In_List["In1"].Gain.Value);
                // In2 is the row with mdindex 1, so its block carries index 1.
                Assert.Equal(1, dm.Gain_In_List["In2"].DevModule.Index);
                Assert.Same(known, Assert.Single(dm.Gain_Out_List).Value);
                // The two PEQ rows on In1 gather into one array for that channel, in row order:
                // indexes 3 and 4.
                ProPeq[] bands = Assert.Single(dm.Get_PEQ_For_Type(Enum_Channel_Type.In), p => p.Key == "In1").Value;
                Assert.Equal(new ushort[] { 3, 4 }, bands.Select(b => b.DevModule.Index));
                Assert.All(bands, b => Assert.Equal(1000f, b.Peq.Fc));
                // A NoiseGate row on Input 1 gives an In1 entry with its RmsDrc created.
                Assert.NotNull(Assert.Single(dm.NoiseGateList, p => p.Key == "In1").Value.RmsDrc);
                // A Limiter row on Output 1 goes into ClipList under Out1, with its PeakDrc
                // created.
                Assert.NotNull(Assert.Single(dm.ClipList, p => p.Key == "Out1").Value.PeakDrc);
            }
            finally
            {
                CSysMess.ParamsMap.TryRemove(9001, out _);
            }
        }
    

        [Fact]
        public void TheDefinitionBuildsEveryBlockThePanelsRead()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Device", "Ethernet");
            // Bypass blocks hold a WPF type, which doesn't load here.
            var rows = JsonConvert.DeserializeObject<List<ModIndexModel>>(File.ReadAllText(Path.Combine(folder, "DSP_Module.json"))).Where(m => !m.module.EndsWith("Bypass")).ToList();
            // The proid is taken from the first row, on the basis that the definition file
            // describes a single product.
            uint proid = rows[0].proid;
            CSysMess.ParamsMap[proid] = JsonConvert.DeserializeObject<List<ParamModel>>(File.ReadAllText(Path.Combine(folder, "DSP_Param.json")));
            try
            {
                // The definition builds into an empty DevMess, so every key asserted below comes
                // from the json rows.
                DevMess dm = DevHelper.InlitDevMess(rows, new DevRelatedInfo { proid = proid }, new DevMess());

                // The definition has two inputs and two outputs, and the lists the panels read
                // must be keyed exactly so and in this order.
                string[] ins = { "In1", "In2" }, outs = { "Out1", "Out2" };
                Assert.Equal(ins, dm.XLR_In_Sel_List.Keys);
                Assert.Equal(ins, dm.PriorityInputList.Keys);
                Assert.Equal(ins, dm.FIRName_In_List.Keys);
                Assert.Equal(outs, dm.Final_Output_Sel.Keys);
                Assert.Equal(outs, dm.XLR_Out_Sel_List.Keys);
                Assert.Equal(outs, dm.Get_DEQ_For_Type(Enum_Channel_Type.Out).Keys);
                Assert.Equal(ins, dm.Get_DEQ_For_Type(Enum_Channel_Type.In).Keys);
                // The definition yields exactly one mixer mask, and its Mark starts as two zero
                // bytes.
                Assert.Equal(new byte[] { 0, 0 }, Assert.Single(dm.MixerMaskList).Value.Mask.Mark);
                // The speaker preset dialog's channels: their gains, delays and preset names.
                string[] spks = { "Spk1", "Spk2" };
                Assert.Equal(spks, dm.Delay_Spk_List.Keys);
                Assert.Equal(spks, dm.SPEAKER_PRESET_NAME_List.Keys);
                // These single-instance blocks must each exist with a DevModule. The ?. makes a
                // missing block fail as a null instead of throwing.
                Assert.All(new ProBase[] { dm.NoiseMux, dm.DevSineWave, dm.DevPinkNoise, dm.DevWhiteNoise, dm.AEC_AutoMix, dm.AEC_Level_Set, dm.AI_AGC_AEC, dm.InSrcMode },
                    block => Assert.NotNull(block?.DevModule));
                // AEC_AutoMix and AEC_Level_Set must come from different module rows, so their
                // indexes differ.
                Assert.NotEqual(dm.AEC_AutoMix.DevModule.Index, dm.AEC_Level_Set.DevModule.Index);
            }
            finally
            {
                CSysMess.ParamsMap.TryRemove(proid, out _);
            }
        }
    }
}
