/*
 * Wraps a speaker preset name at byte position 3, tagged for preset data, and hands it out with
 * the inherited Index stamped on.
 */
using Prism.Mvvm;

using System;

using AppHelper.Attributes;

using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProSPEAKER_PRESET_NAME : ProBase, ICloneable, IAudioData<SPEAKER_PRESET_NAME>
    {
        private SPEAKER_PRESET_NAME spn;
        [ByteData(3)]
        [PresetData]
        public SPEAKER_PRESET_NAME Spk_Preset_Name { get => spn; set => SetProperty(ref spn, value); }
        public object Clone()
        {
            return (ProSPEAKER_PRESET_NAME)MemberwiseClone();
        }
        /// <summary>
        /// Sets Index on the stored object and returns it, so the clone and the original, which
        /// share it, both see the change.
        /// </summary>
        public SPEAKER_PRESET_NAME AudioData()
        {
            Spk_Preset_Name.Index = Index;
            return Spk_Preset_Name;
        }
    }
}
