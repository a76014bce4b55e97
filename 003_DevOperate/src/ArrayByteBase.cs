/*
 * Gives byte-array items a minimum, maximum and step, each raising property-change notification
 * when it changes; nothing here checks that MinValue is not above MaxValue or that Step is
 * positive.
 */
using Prism.Mvvm;

namespace DevOperate
{
    public class ArrayByteBase : BindableBase
    {
        private float _minValue;

        public float MinValue
        {
            get { return _minValue; }
            set { SetProperty(ref _minValue, value); }
        }
        private float _maxValue;

        public float MaxValue
        {
            get { return _maxValue; }
            set { SetProperty(ref _maxValue, value); }
        }
        private float _step;

        public float Step
        {
            get { return _step; }
            set { SetProperty(ref _step, value); }
        }


    }

}
