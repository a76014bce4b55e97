/*
 * Holds an upper and a lower temperature limit as floats at ByteData positions 1 and 2. The
 * setters store any value with no range check, so LowerLimit may exceed UpperLimit.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    public class AMPTempLimit : BindableBase, ICloneable
    {
        private float _upperLimit;

        [ByteData(1)]
        public float UpperLimit
        {
            get { return _upperLimit; }
            set
            {
                _upperLimit = value;
            }
        }
        private float _lowerLimit;

        [ByteData(2)]
        public float LowerLimit
        {
            get { return _lowerLimit; }
            set
            {
                _lowerLimit = value;
            }
        }
        public event Action<float> ChangedEvent;

        private void OnChangedEvent()
        {
            if (ChangedEvent != null)
            {
                // Sends only UpperLimit to subscribers, so a listener that needs LowerLimit reads
                // it from the object.
                ChangedEvent(UpperLimit);
            }
        }

        public object Clone()
        {
            AMPTempLimit o = this.MemberwiseClone() as AMPTempLimit;
            return o;
        }
    }

}
