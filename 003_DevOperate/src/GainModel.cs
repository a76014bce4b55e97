/*
 * Keeps a gain range, step and unit on top of ProBaseModel. UpataStep derives Step from MinGain
 * and MaxGain, so call it after setting them. The two Invoke methods raise the bypass-status and
 * gain-changed events and do nothing when there are no subscribers.
 */
using Prism.Mvvm;
using System;
using System.Runtime.InteropServices;
using DevOperat;

namespace DevOperate
{
    [ComVisible(true)]
    public class GainModel : ProBaseModel
    {
        private bool _isMove = true;
        private string _unit;//单位
        private float _minGain = 0,
                      _maxGain = 0, 
                      _step = 0;
        public bool IsMove { get { return _isMove; } set { this._isMove = value; } }
        public string Unit { get { return _unit; } set { this._unit = value; } }//单位
        public float MinGain { get { return _minGain; } set { this._minGain = value; } }//Gain最小值
        public float MaxGain { get { return _maxGain; } set { this._maxGain = value; } }//Gain最大值
        public float Step { get { return _step; } set { this._step = value; } }//步进

        public void UpataStep()
        {
            // Step is 2% of the span, truncated, and at least 1: a span of 100 gives 2, 175 gives
            // 3 and 30 gives 1.
            if (Math.Abs(this.MaxGain - this.MinGain) * 0.02 < 1)
                this.Step = 1;
            else
            {
                int val = (int)((this.MaxGain - this.MinGain) * 0.02);
                // Needed for a reversed range: Max 0 with Min 100 passes the absolute test but
                // gives val -2, so Step becomes 1.
                if (val < 1)
                    this.Step = 1;
                else
                    this.Step = val;
            }
        }

        public event Action<Enum_Bypass_Type> StatusChangedEvent;
        public void StatusChangedInvoke(Enum_Bypass_Type bypassType)
        {
            this.StatusChangedEvent?.Invoke(bypassType);
        }

        public Enum_SourceType SourceType { get; set; } = Enum_SourceType.SourceGroupInput;

        public event Action GainChangedEvent;
        public void GainChangedInvoke() { this.GainChangedEvent?.Invoke(); }
    }
}
