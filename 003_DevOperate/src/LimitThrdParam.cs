/*
 * Groups an AMPTempLimit, an ArrayFloatModel and a byte Bridge for data binding; each setter
 * stores the value and then raises PropertyChanged with the property's name, even when the new
 * value equals the old one.
 */
using Prism.Mvvm;
using System;

namespace DevOperate
{
    public class LimitThrdParam : BindableBase, ICloneable
    {
        private AMPTempLimit _devGain;
        private ArrayFloatModel _impedance;
        private byte _bridge;

        public AMPTempLimit DevGain
        {
            get
            {
                return _devGain;
            }
            set
            {
                _devGain = value;
                OnPropertyChanged("DevGain");
            }
        }
        public ArrayFloatModel Impedance
        {
            get
            {
                return _impedance;
            }
            set
            {
                _impedance = value;
                OnPropertyChanged("Impedance");
            }
        }
        public byte Bridge
        {
            get
            {
                return _bridge;
            }
            set
            {
                _bridge = value;
                OnPropertyChanged("Bridge");
            }
        }

        /// <summary>
        /// Deep-copies both reference members through their own Clone methods and copies the byte
        /// as is; a null DevGain or Impedance makes this throw a NullReferenceException.
        /// </summary>
        public object Clone()
        {
            var item = new LimitThrdParam();
            item.DevGain = ((AMPTempLimit)DevGain.Clone());
            item.Impedance = ((ArrayFloatModel)Impedance.Clone());
            item.Bridge = Bridge;

            return item;
        }
    }
}
