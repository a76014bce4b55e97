using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Commom.Models.Database;
using Mconsole.Modules;
using Mconsole.Modules.Framework;
using Mconsole.Modules.ViewModels;
using Newtonsoft.Json;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The process tiles of the device home screen: a tile follows the device's preset lock, the gain
    /// tile's panel follows its channel type, and the function rows give every tile kind
    /// a row whose panel exists, on channels whose blocks the device's module file builds.
    /// </summary>
    public class HomeTileTests
    {
        [Fact]
        public void TileOnALockedPresetReadsLocked()
        {
            CSysMess.CurMess = new DevMess { PresetLockParam = new ProPresetLockParam { PresetLockParam = new PresetLockParam { LockObject = 1 << (int)LockType.Input } } };
            try
            {
                var input = new DEQProcessViewModel { ChannelType = Enum_Channel_Type.In };
                var output = new DEQProcessViewModel { ChannelType = Enum_Channel_Type.Out };
                ProcessViewModelBase.ValueChangedInvoke(ConstSpeakerPreset.PadoateSpeaerPreset);
                Assert.True(input.Lock);
                Assert.False(output.Lock);
            }
            finally
            {
                CSysMess.CurMess = null;
            }
        }

        [Fact]
        public void GainTileOpensTheInputOrOutputPanelOfItsChannelType()
        {
            Assert.Equal(nameof(Mconsole.Modules.Views.InPutView), new GainProcessViewModel { ChannelType = Enum_Channel_Type.In }.PanelName);
            Assert.Equal(nameof(Mconsole.Modules.Views.OutPutView), new GainProcessViewModel { ChannelType = Enum_Channel_Type.Out }.PanelName);
        }

        [Fact]
        public void EveryTileKindHasARowOnItsDeviceChannelsAndEveryRowNamesAPanelThatExists()
        {
            string device = Path.Combine(AppContext.BaseDirectory, "Device");
            var rows = JsonConvert.DeserializeObject<List<FunctionConfiguration>>(File.ReadAllText(Path.Combine(device, "FunctionConfiguration.json")));
            var modules = JsonConvert.DeserializeObject<List<ModIndexModel>>(File.ReadAllText(Path.Combine(device, "Ethernet", "DSP_Module.json")));
            var amp = JsonConvert.DeserializeObject<List<ModIndexModel>>(File.ReadAllText(Path.Combine(device, "Rs485", "AMP_Module.json")));
            Assembly assembly = typeof(ProcessViewModelBase).Assembly;
            // The views are WPF types, which don't load here: their names are read from the assembly's metadata.
            using var pe = new PEReader(File.OpenRead(assembly.Location));
            MetadataReader md = pe.GetMetadataReader();
            // Named as HomeView finds them: below Mconsole.Modules.Views ("AL.ALMainGainView").
            var views = md.TypeDefinitions.Select(h => md.GetTypeDefinition(h)).Where(t => md.GetString(t.Namespace).StartsWith("Mconsole.Modules.Views"))
                .Select(t => (md.GetString(t.Namespace) + "." + md.GetString(t.Name)).Substring("Mconsole.Modules.Views.".Length)).ToHashSet(StringComparer.OrdinalIgnoreCase);
            var channelTypes = new Dictionary<string, string> { ["In"] = "Input", ["Out"] = "Output", ["Spk"] = "Speaker" };
            Type[] types;
            try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }

            Assert.All(types.Where(t => t.IsSubclassOf(typeof(ProcessViewModelBase))), kind => Assert.Contains(rows, r => r.function_type == 1 && r.view_path + "Model" == kind.Name));
            foreach (var row in rows)
            {
                Assert.Contains(row.view_path, views);
                if (row.function_type == 0) continue;
                var tile = (ProcessViewModelBase)RuntimeHelpers.GetUninitializedObject(assembly.GetType("Mconsole.Modules.ViewModels." + row.view_path + "Model", true));
                tile.ChannelType = Enum.Parse<Enum_Channel_Type>(row.process_name);
                Assert.Contains(tile.PanelName, views);
                if (row.device_code == modules[0].proid)
                    Assert.Equal(modules.Count(m => m.module == "ChannelName" && m.channeltype == channelTypes[row.process_name]), row.Process_count);
                // The amplifier's files name no channels: a tile has its block (Limit: Limiter) on each of its channels.
                if (row.device_code == amp[0].proid)
                    Assert.Equal(amp.Count(m => m.module.StartsWith(row.function_code) && m.channeltype == channelTypes[row.process_name]), row.Process_count);
            }
        }
    }
}
