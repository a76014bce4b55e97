/*
 * Holds one mixer point's gain, mute, phase and two dual-channel exchange bytes tagged ByteData 1
 * to 5, on top of MixerModel. A lazily built command raises a change notice for Name, and a
 * separate event reports mute changes only when MuteChangedInvoke is called, since the Mute setter
 * raises nothing.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Commands;
using System;

namespace DevOperate
{
    public class Mixer : MixerModel, ICloneable
    {
        private float _gain;
        /// <summary>
        /// Gain
        /// </summary>
        [ByteData(1), PresetData("gain")]
        public float Gain
        {
            get { return _gain; }
            set
            {
                if (_gain != value)
                {
                    _gain = value;
                }
            }
        }
        private byte _mute;
        /// <summary>
        /// Mute
        /// </summary>
        [ByteData(2), PresetData("mute")]
        public byte Mute
        {
            get { return _mute; }
            set
            {
                _mute = value;

            }
        }
        private byte _phase;
        /// <summary>
        /// 相位
        /// </summary>
        [ByteData(3)]
        public byte Phase
        {
            get { return _phase; }
            set { _phase = value; }
        }
        private byte _tempA;
        /// <summary>
        /// 双路交换部分 该字段直接与badData进行交互
        /// </summary>
        [ByteData(4)]
        public byte tempA
        {
            get { return _tempA; }
            set { _tempA = value; }
        }
        private byte _tempB;
        /// <summary>
        /// 双路交换 该字段直接与badData进行交互
        /// </summary>
        [ByteData(5)]
        public byte tempB
        {
            get { return _tempB; }
            set { _tempB = value; }
        }

        /// <summary>
        /// Created on first read and reused afterwards, so bindings always see the same command.
        /// </summary>
        private DelegateCommand<object> _valueChangedCommand;

        public DelegateCommand<object> ValueChangedCommand
        {
            get { return _valueChangedCommand ?? (_valueChangedCommand = new DelegateCommand<object>(ValueChanged)); }
        }
        /// <summary>
        /// The command argument is ignored; every execution notifies a change of Name.
        /// </summary>
        private void ValueChanged(object value)
        {
            OnPropertyChanged(nameof(Name));
        }
        public event Action<Mixer> MuteChangedEvent;
        /// <summary>
        /// Callers must call this themselves after changing Mute; subscribers receive this mixer.
        /// </summary>
        public void MuteChangedInvoke()
        {
            if (MuteChangedEvent != null)
            {
                MuteChangedEvent(this);
            }
        }
        public object Clone()
        {
            // Only Mute, Phase, Gain and Name are copied; tempA, tempB and LinkedObj stay at their
            // defaults in the new instance.
            Mixer mixer = new Mixer();
            mixer.Mute = this.Mute;
            mixer.Phase = this.Phase;
            mixer.Gain = this.Gain;
            mixer.Name = this.Name;
            return mixer;
        }

        /// <summary>
        /// Only stores linkObj in LinkedObj.
        /// </summary>
        public void CompareAndLinkObj(Mixer oldObj, Mixer linkObj, string param)
        {
            LinkedObj = linkObj;
        }
    }
}
