/*
 * Carries a Peq payload tagged ByteData 3 and PresetData "PEQ"; AudioData returns the stored
 * object, not a copy.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProPeq : ProBase, ICloneable, IMid, IAudioData<Peq>
    {
        private Peq _peq;

        [ByteData(3), PresetData("PEQ")]
        public Peq Peq
        {
            get => _peq;
            set
            {
                // Null throws ArgumentNullException; every non-null set raises PropertyChanged for
                // Peq.
                _peq = value ?? throw new ArgumentNullException(nameof(value));
                RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public object Clone()
        {
            // Shallow copy, so both objects point at one Peq.
            return MemberwiseClone();
        }

        /// <inheritdoc />
        public void Mid()
        {
        }

        /// <inheritdoc />
        public Peq AudioData()
        {
            return Peq;
        }
    }
}
