/*
 * Wraps a speaker preset lock flag at byte position 3, tagged for preset data, and hands it out
 * through AudioData with the inherited Index stamped on.
 */
using Prism.Mvvm;

using System;

using AppHelper.Attributes;

using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProSpeaker_Preset_Lock_Flag : ProBase, ICloneable, IAudioData<Speaker_Preset_Lock_Flag>
    {
        private Speaker_Preset_Lock_Flag splf;

        [PresetData]
        [ByteData(3)]
        public Speaker_Preset_Lock_Flag Speaker_Preset_Lock_Flag { get => splf; set => SetProperty(ref splf, value); }
        public object Clone()
        {
            return (ProSpeaker_Preset_Lock_Flag)MemberwiseClone();
        }

        public Speaker_Preset_Lock_Flag AudioData()
        {
            // The name here binds to the property, not the type of the same name, so the stored
            // instance is changed and returned.
            Speaker_Preset_Lock_Flag.Index = Index;
            return Speaker_Preset_Lock_Flag;
        }
    }
}
