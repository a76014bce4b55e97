/*
 * Carries an Hlpf payload tagged ByteData 3 and PresetData "HLPF"; AudioData returns that object
 * directly.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProHlpf : ProBase, ICloneable, IMid, IAudioData<Hlpf>
    {
        private Hlpf _hlpf;

        [ByteData(3), PresetData("HLPF")]
        public Hlpf Hlpf
        {
            get => _hlpf;
            set
            {
                // Null throws ArgumentNullException; otherwise PropertyChanged is raised every
                // time, even when the same object is assigned again.
                _hlpf = value ?? throw new ArgumentNullException(nameof(value));
                RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public Hlpf AudioData()
        {
            return Hlpf;
        }

        /// <inheritdoc />
        public object Clone()
        {
            // Shallow copy, so the clone and the original share one Hlpf object.
            return MemberwiseClone();
        }

        /// <inheritdoc />
        public void Mid()
        {
        }
    }
}
