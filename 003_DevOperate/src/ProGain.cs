/*
 * Carries a Gain payload tagged ByteData 3 and PresetData "GAIN", which AudioData returns as is.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    /// <summary>
    ///     增益参数
    /// </summary>
    public class ProGain : ProBase, ICloneable, IMid, IAudioData<Gain>
    {
        private Gain _gain;

        /// <summary>
        ///     增益
        /// </summary>
        [ByteData(3), PresetData("GAIN")]
        public Gain Gain
        {
            get => _gain;
            set
            {
                // Null is rejected with ArgumentNullException; any other assignment raises
                // PropertyChanged for Gain even when the same reference is set again.
                _gain = value ?? throw new ArgumentNullException(nameof(value));
                RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public bool IsVisibilityMute { get; set; } = true;

        /// <inheritdoc />
        public object Clone()
        {
            // The clone shares the same Gain object with the original.
            return MemberwiseClone();
        }

        /// <inheritdoc />
        public void Mid()
        {
            // IsVisibilityMute starts true; only this call clears it, and nothing here sets it
            // back.
            IsVisibilityMute = false;
        }

        /// <inheritdoc />
        public Gain AudioData()
        {
            return Gain;
        }
    }
}
