/*
 * Holds, on top of ProBaseModel, a minimum, maximum, step and unit for each of six parameters:
 * attack, hold, release, threshold, ratio and knee. Only the limits have defaults. The unit
 * strings stay null until set, and the setters here store values as given, without clamping or
 * checking that minimum is below maximum. SelectChannelInvoke raises SelectChannelEvent with a
 * name and this instance.
 */
using Prism.Mvvm;
using System;
using System.Runtime.InteropServices;
using DevOperat;

namespace DevOperate
{
    [ComVisible(true)]
    public class RmsDrcModel : ProBaseModel
    {
        /// <summary>
        /// Attack defaults to 0..500 with step 10; the limits are uint while the step is float.
        /// </summary>
        private uint _maxAttack = 500,
                     _minAttack = 0;
        private float _stepAttack = 10;
        private string _AttackUnit;//单位
        /// <summary>
        /// Hold defaults to 0..2000 in steps of 1.
        /// </summary>
        private uint _minHold = 0,
                     _maxHold = 2000;
        private float _stepHold = 1;
        private string _HoldUnit;//单位
        /// <summary>
        /// Release starts at 5, not 0, and runs to 3000 in steps of 10.
        /// </summary>
        private uint _maxRelease = 3000,
                     _minRelease = 5;
        private float _stepRelease = 10;
        private string _ReleaseUnit;//单位
        /// <summary>
        /// Threshold limits are negative, -90 to -8 in 0.5 steps, which is 164 steps across the
        /// range.
        /// </summary>
        private float _maxThreshold = -8;
        private float _minThreshold = -90,
                     _stepThreshold = (float)0.5;
        private string _ThresholdUnit;

        public float MaxThreshold { get { return _maxThreshold; } set { this._maxThreshold = value; } }
        /// <summary>
        /// Has no backing field and starts at 0, independent of MaxThreshold's -8; setting one does
        /// not change the other.
        /// </summary>
        public float MaxThresholdDef { get; set; } //default 
        public float MinThreshold { get { return _minThreshold; } set { this._minThreshold = value; } }
        public float StepThreshold { get { return _stepThreshold; } set { this._stepThreshold = value; } }
        public string ThresholdUnit { get { return _ThresholdUnit; } set { this._ThresholdUnit = value; } }
        /// <summary>
        /// Ratio runs 1 to 9.9 in steps of 0.1, which is 89 steps; the casts are needed because the
        /// literals are double.
        /// </summary>
        private float _maxRatio = (float)9.9,
                      _minRatio = 1;
        private float _stepRatio = (float)0.1;
        private string _RatioUnit;//单位
        private uint _maxKnee = 15,
                     _minKnee = 0;
        private float _stepKnee = 1;
        private string _KneeUnit;//单位

        public float MaxRatio { get { return _maxRatio; } set { this._maxRatio = value; } }
        public float MinRatio { get { return _minRatio; } set { this._minRatio = value; } }
        public float StepRatio { get { return _stepRatio; } set { this._stepRatio = value; } }
        public string RatioUnit { get { return _RatioUnit; } set { this._RatioUnit = value; } }
        public uint MaxKnee { get { return _maxKnee; } set { this._maxKnee = value; } }
        public uint MinKnee { get { return _minKnee; } set { this._minKnee = value; } }
        public float StepKnee { get { return _stepKnee; } set { this._stepKnee = value; } }
        public string KneeUnit { get { return _KneeUnit; } set { this._KneeUnit = value; } }

        public uint MaxAttack { get { return _maxAttack; } set { this._maxAttack = value; } }
        public uint MinAttack { get { return _minAttack; } set { this._minAttack = value; } }
        public float StepAttack { get { return _stepAttack; } set { this._stepAttack = value; } }
        public string AttackUnit { get { return _AttackUnit; } set { this._AttackUnit = value; } }

        public uint MinHold { get { return _minHold; } set { this._minHold = value; } }
        public uint MaxHold { get { return _maxHold; } set { this._maxHold = value; } }
        public float StepHold { get { return _stepHold; } set { this._stepHold = value; } }
        public string HoldUnit { get { return _HoldUnit; } set { this._HoldUnit = value; } }

        public uint MaxRelease { get { return _maxRelease; } set { this._maxRelease = value; } }
        public uint MinRelease { get { return _minRelease; } set { this._minRelease = value; } }
        public float StepRelease { get { return _stepRelease; } set { this._stepRelease = value; } }
        public string ReleaseUnit { get { return _ReleaseUnit; } set { this._ReleaseUnit = value; } }

        /// <summary>
        /// Knee controls start hidden.
        /// </summary>
        private bool _KneeVisible = false;
        public bool KneeVisible { get { return _KneeVisible; } set { this._KneeVisible = value; } }
        private bool _IsSelected = false;
        public bool IsSelected { get { return _IsSelected; } set { this._IsSelected = value; } }
        public event Action<string, RmsDrcModel> SelectChannelEvent;
        /// <summary>
        /// Passes this along with Name so a subscriber shared across instances knows which model
        /// raised it.
        /// </summary>
        public void SelectChannelInvoke(string Name) { SelectChannelEvent?.Invoke(Name, this); }
    }
}
