/*
 * Carries an InputMode payload tagged ByteData 3 and PresetData "INSEL"; unlike the gain and
 * filter wrappers, it does not implement IMid.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProInputMode : ProBase, ICloneable, IAudioData<InputMode>
    {
        private InputMode _inputMode;

        [ByteData(3), PresetData("INSEL")]
        public InputMode InputMode
        {
            get => _inputMode;
            set
            {
                // Rejects null; any non-null assignment raises PropertyChanged.
                _inputMode = value ?? throw new ArgumentNullException(nameof(value));
                RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public object Clone()
        {
            // Shallow copy; the InputMode object is shared with the clone.
            return MemberwiseClone();
        }

        /// <inheritdoc />
        public InputMode AudioData()
        {
            return InputMode;
        }
    }
}
