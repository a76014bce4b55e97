/*
 * Carries a PeakDrc payload tagged ByteData 3; unlike the gain, filter and mixer wrappers, its
 * PresetData tag gives no name.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProPeakDrc : ProBase, ICloneable, IMid, IAudioData<PeakDrc>
    {
        private PeakDrc _peakDrc;

        [ByteData(3), PresetData]
        public PeakDrc PeakDrc
        {
            get => _peakDrc;
            set
            {
                // Throws on null and leaves the previous PeakDrc in place; otherwise it raises
                // PropertyChanged unconditionally.
                _peakDrc = value ?? throw new ArgumentNullException(nameof(value));
                RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public object Clone()
        {
            // The clone shares this PeakDrc object.
            return MemberwiseClone();
        }

        /// <inheritdoc />
        public void Mid()
        {
        }

        /// <inheritdoc />
        public PeakDrc AudioData()
        {
            return PeakDrc;
        }
    }
}
