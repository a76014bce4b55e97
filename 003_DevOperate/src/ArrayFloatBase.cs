/*
 * Supplies float-array items with notifying MinValue, MaxValue and Step properties and a
 * parameterless ValueChangedEvent.
 */
using Prism.Mvvm;
using System;

namespace DevOperate
{
    /// <summary>
    /// 类状态值
    /// </summary>
    public class ArrayFloatBase : BindableBase
    {
        #region 服务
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

        /// <summary>
        /// 值改变的通知
        /// </summary>
        public event Action ValueChangedEvent;

        /// <summary>
        /// Raises ValueChangedEvent only when called explicitly. Nothing in this class calls it,
        /// and setting Value in ArrayFloatModel does not call it either; with no subscriber it does
        /// nothing.
        /// </summary>
        public void ValueChangedEvent_Invoke()
        {
            if (this.ValueChangedEvent != null)
                this.ValueChangedEvent();
        }

        #endregion
    }

}
