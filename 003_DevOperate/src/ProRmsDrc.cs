/*
 * Carries an RmsDrc payload tagged ByteData 3 and an unnamed PresetData tag, built the same way as
 * ProPeakDrc.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProRmsDrc : ProBase, ICloneable, IMid, IAudioData<RmsDrc>
    {
        private RmsDrc _rmsDrc;

        [ByteData(3), PresetData]
        public RmsDrc RmsDrc
        {
            get => _rmsDrc;
            set
            {
                // Null throws and keeps the old RmsDrc; any other value raises PropertyChanged
                // even when it is unchanged.
                _rmsDrc = value ?? throw new ArgumentNullException(nameof(value));
                RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public object Clone()
        {
            // Shallow copy that shares the RmsDrc object with the original.
            return MemberwiseClone();
        }

        /// <inheritdoc />
        public void Mid()
        {
        }

        /// <inheritdoc />
        public RmsDrc AudioData()
        {
            return RmsDrc;
        }
    }
}
