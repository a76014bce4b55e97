/*
 * Holds one speaker's saved data: its preset file, channel list and preset list, kept together as
 * plain properties.
 */
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// 存储喊话器的信息
    /// </summary>
    public class SavedSpkData
    {
        public SpeakPresetFile Files { get; set; }
        public List<SpeakPresetChannel> Channels { get; set; }
        public List<SpeakPreset> Presets { get; set; }
    }
}
