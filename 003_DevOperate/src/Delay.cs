/*
 * Models a delay module: the delay time and bypass flag are bindable properties mapped to byte
 * positions, while Unit, MinTime and MaxTime describe the allowed range shown to the user. Setting
 * TimeConv writes through Time, so both share _time and raise the same change notification, while
 * TimeUI keeps its own separate value. Mid sets millisecond units with a range of 1 to 300.
 * CompareAndLinkObj hands this object, the earlier snapshot, the linked object and the parameter
 * name to SignalCompareAndLinkObj.
 */
using AppHelper.Attributes;
using System;
using Prism.Mvvm;
using AppHelper;
using Prism.Commands;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 延时功能模块
    /// </summary>
    [Serializable]
    public class Delay : DelayModel, IMid
    {
        private float _time;
        /// <summary>
        /// 延时
        /// </summary>
        [Link(Enum_LinkParam.Time)]
        [PresetData("time")]
        [ByteData(1)]
        public float Time
        {
            get
            {               
                return _time;
            }
            set
            {
                SetProperty(ref _time, value);
            }
        }

        private float _timeUI;
        /// <summary>
        /// Reads the same field as Time and writes through the Time setter, so the change
        /// notification is raised for Time, not for TimeConv.
        /// </summary>
        public float TimeConv
        {
            get
            {
                return _time;
            }
            set
            {
                Time = value;
            }
        }
        public float TimeUI
        {
            get
            {
                return _timeUI;
            }
            set
            {
                SetProperty(ref _timeUI, value);
            }
        }
        /// <summary>
        /// 旁路使能
        /// </summary>
        [PresetData("bps")]
        [ByteData(2)]
        [Link(Enum_LinkParam.Bypass)]
        public byte Bypass
        {
            get { return _bypass; }
            set { SetProperty(ref _bypass, value); }
        }
        private byte _bypass;

        /// <summary>
        /// 备用
        /// </summary>
        [ByteData(3)]
        public byte Unused1 { get; set; }
        [ByteData(4)]
        public byte Unused2 { get; set; }
        [ByteData(5)]
        public byte Unused3 { get; set; }

        DelegateCommand<object> _valueChangedCommand;

        public Delay()
        {
            // Created once per instance, so bindings to ValueChangedCommand always get the same
            // command object.
            _valueChangedCommand = new DelegateCommand<object>(ValueChanged);
        }

        public DelegateCommand<object> ValueChangedCommand
        {
            get
            {
                return _valueChangedCommand;
            }
        }
        private void ValueChanged(object value)
        {
            // Any unit change first resets the delay to zero. The argument's text must parse as an
            // index into Enum_DelayUnit's values, so "1" picks the second value.
            Time = 0;
            var temp=typeof(Enum_DelayUnit).GetEnumValues().GetValue(int.Parse(value.ToString()));
            Enum_DelayUnit tmepUnit = (Enum_DelayUnit)temp;
        }


        /// <summary>
        /// 延时单位
        /// </summary>
        public Enum_DelayUnit Unit
        {
            get { return _unit; }
            set { SetProperty(ref _unit, value); }
        }
        private Enum_DelayUnit _unit;


        /// <summary>
        /// 最小延时秒数
        /// </summary>
        public float MinTime
        {
            get { return _minTime; }
            set { SetProperty(ref _minTime, value); }
        }
        private float _minTime;

        /// <summary>
        /// 最大延时秒数
        /// </summary>
        public float MaxTime
        {
            get { return _maxTime; }
            set { SetProperty(ref _maxTime, value); }
        }
        private float _maxTime;

        public object Clone()
        {
            return MemberwiseClone();
        }
        public void CompareAndLinkObj(Delay oldObj, Delay linkObj,string param)
        {
            SignalCompareAndLinkObj(this, oldObj, linkObj, param);
        }
        public void Mid()
        {
            // Sets only the unit and the range of 1 to 300; Time keeps its current value.
            Unit = Enum_DelayUnit.Milliseconds;
            MaxTime = 300;
            MinTime = 1.0f;
           
        }
    }

}
