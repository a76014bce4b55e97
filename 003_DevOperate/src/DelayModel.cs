/*
 * Holds one channel's delay settings (name, step time, on flag and bypass state) and converts
 * delay values between milliseconds and other units with a fixed factor per unit. Setting
 * Bypass_Type raises nothing; listeners hear of it only when StatusChangedInvoke is called.
 */
using AppHelper;
using System;
using System.Runtime.InteropServices;

namespace DevOperate
{
    [ComVisible(true)]
    public class DelayModel : DevOperat.ProBaseModel
    {
        private string _proname;
        public string ProName
        {
            get { return _proname; }
            set { _proname = value; }
        }

        private float _stepTime;
        public float StepTime
        {
            get { return _stepTime; }
            set { _stepTime = value; }
        }

        private bool _isOn;
        public bool IsOn
        {
            get { return _isOn; }
            set { _isOn = value; }
        }

        /// <summary>
        /// 当前旁路状态
        /// </summary>
        public Enum_Bypass_Type Bypass_Type { get; set; }

        public event Action<Enum_Bypass_Type> StatusChangedEvent;
        /// <summary>
        /// Passes the current Bypass_Type; with no subscribers nothing happens.
        /// </summary>
        public void StatusChangedInvoke() => this.StatusChangedEvent?.Invoke(this.Bypass_Type);

        /// <summary>
        /// Divides milliseconds by the unit's factor and rounds to two decimals, or three for M;
        /// for example 10 ms in In gives 10 / 2.89 = 3.46.
        /// </summary>
        public float MsToOther(float currentV, Enum_DelayUnit unit)
        {
            if (unit == Enum_DelayUnit.Ms)
            {
                return currentV;
            }

            switch (unit)
            {
                case Enum_DelayUnit.In    :       return (float)Math.Round(currentV / 2.89f, 2);
                case Enum_DelayUnit.CmT20 :       return (float)Math.Round(currentV / 1.034f, 2);
                case Enum_DelayUnit.CmT10 :       return (float)Math.Round(currentV / 2.068f, 2);
                case Enum_DelayUnit.M      :      return (float)Math.Round(currentV / 343.4f, 3);
                default                   :       return currentV;
            }
        }

        /// <summary>
        /// Multiplies by the same factor, so round trips are not exact. For example, 3.46 In gives
        /// 9.9994, rounded to 10.0. M is rounded to one decimal here but to three in MsToOther.
        /// </summary>
        public float OtherToMs(float currentV, Enum_DelayUnit unit)
        {
            if (unit == Enum_DelayUnit.Ms)
            {
                return currentV;
            }
            switch (unit)
            {
                case Enum_DelayUnit.In          :       return (float)Math.Round(currentV * 2.89f, 2);
                case Enum_DelayUnit.CmT20       :       return (float)Math.Round(currentV * 1.034f, 2);
                case Enum_DelayUnit.CmT10       :       return (float)Math.Round(currentV * 2.068f, 2);
                case Enum_DelayUnit.M           :       return (float)Math.Round(currentV * 343.4f, 1);
                default                         :       return currentV;
            }
        }

    }
}
