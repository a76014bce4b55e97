/*
 * DevPresetOperated saves the device's current settings as preset 3 named "Stage" and then recalls
 * it. The test checks the save and call payloads the device receives and the names and last-used
 * preset kept by the program.
 */
using Calvonia.Modules;
using DevOperate;
using Prism.Events;
using System;
using System.Text;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device preset window's save and recall (what its view model hands them) against the
    /// device stand-in on loopback.
    /// </summary>
    public class DevPresetTests : LinkedPanelTest
    {
        [Fact]
        public void SavedPresetIsRecalledOnTheDevice()
        {
            DevPresetOperated presets = new DevPresetOperated(new EventAggregator());
            presets.Save(new DevCacheInfo { CurIndex = 3, CacheName = "Stage" });
            presets.Invoke(3);

            byte[] saved = null, recalled = null;
            // Polls up to 100 times 50 ms until the device holds both the save and the call
            // payload.
            for (int i = 0; i < 100 && !(_device.Kept.TryGetValue(CFunIndex.FUN_PRESET_SAVE, out saved) && _device.Kept.TryGetValue(CFunIndex.FUN_PRESET_CALL, out recalled)); i++)
                Thread.Sleep(50);
            Assert.NotNull(recalled);
            // The save payload starts with the index as a uint, and the name follows from byte 4
            // as UTF-8: "Stage" is 5 bytes.
            Assert.Equal(3u, BitConverter.ToUInt32(saved, 0));
            Assert.Equal("Stage", Encoding.UTF8.GetString(saved, 4, 5));
            Assert.Equal(3u, BitConverter.ToUInt32(recalled, 0));
            // The program's preset names and DevConfig's last-used preset are updated to match.
            Assert.Equal("Stage", DevPresetOperated.CacheDev.names[3]);
            Assert.Equal(3, DevConfig.Current.DevLastUsePreset);
        }
    }
}
