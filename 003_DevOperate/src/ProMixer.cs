/*
 * Carries a Mixer payload tagged ByteData 3 and PresetData "MIXER", which AudioData returns and
 * Clone shares.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public partial class ProMixer : ProBase, ICloneable, IAudioData<Mixer>
    {
        private Mixer _mixer;

        [ByteData(3), PresetData("MIXER")]
        public Mixer Mixer
        {
            get => _mixer;
            set
            {
                // A null Mixer throws before the field changes, so the old value stays; otherwise
                // PropertyChanged always fires.
                _mixer = value ?? throw new ArgumentNullException(nameof(value));
                RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <inheritdoc />
        public Mixer AudioData()
        {
            return Mixer;
        }
    }
}
