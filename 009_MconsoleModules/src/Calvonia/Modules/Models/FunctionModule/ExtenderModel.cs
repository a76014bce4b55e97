/*
 * Holds one expander's float parameters and an on/off flag, each with min/max companions,
 * following the same pattern as CompressorModel but keyed by DevConstants.Expander_Item. Attack,
 * Release, Threshold, Ratio, Knee, ON_OFF and the Threshold, Ratio and Knee bounds store their
 * field, pass the whole model to the base Changed and then raise property change. MaxAttack,
 * MinAttack, MaxRelease, MinRelease, IsSelected and Points only notify bindings.
 */
using DevOperate;
using System;
using Mconsole.Modules.Models.FunctionModule;

namespace Calvonia.Modules.Models.FunctionModule
{
    /// <summary>
    /// 压扩器数据模型
    /// </summary>
    public class ExtenderModel : FunctionModelBase
    {
        private float _attack;
        /// <summary>
        /// Nothing clamps Attack to MinAttack..MaxAttack. A value outside the bounds is stored and
        /// reported unchanged.
        /// </summary>
        public float Attack
        {
            get { return _attack; }
            set
            {
                _attack = value; Changed(DevConstants.Expander_Item, this); RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Changing the Attack or Release limits never calls Changed, so these bounds reach
        /// bindings but not the Expander_Item handler.
        /// </summary>
        private float _maxAttack;
        public float MaxAttack
        {
            get { return _maxAttack; }
            set { _maxAttack = value; RaisePropertyChanged(); }
        }
        private float _minAttack;
        public float MinAttack
        {
            get { return _minAttack; }
            set { _minAttack = value; RaisePropertyChanged(); }
        }

        private float _release;

        public float Release
        {
            get { return _release; }
            set
            {
                _release = value;
                Changed(DevConstants.Expander_Item, this);
                RaisePropertyChanged();
            }
        }
        private float _maxRelease;

        public float MaxRelease
        {
            get { return _maxRelease; }
            set { _maxRelease = value; RaisePropertyChanged(); }
        }
        private float _minRelease;

        public float MinRelease
        {
            get { return _minRelease; }
            set { _minRelease = value; RaisePropertyChanged(); }
        }
        private float _threshold;

        public float Threshold
        {
            get { return _threshold; }
            // The model is passed rather than the float, so the handler reads every current
            // parameter. Writing the same threshold twice still produces two Changed calls.
            set { _threshold = value;
                Changed(DevConstants.Expander_Item, this); 
                RaisePropertyChanged();
            }
        }

        private float _maxThreshold;

        /// <summary>
        /// Threshold, Ratio and Knee bounds are reported like values, so editing a limit triggers
        /// Changed with the whole model.
        /// </summary>
        public float MaxThreshold
        {
            get { return _maxThreshold; }
            set { _maxThreshold = value; Changed(DevConstants.Expander_Item, this); RaisePropertyChanged(); }
        }
        private float _minThreshold;

        public float MinThreshold
        {
            get { return _minThreshold; }
            set { _minThreshold = value; Changed(DevConstants.Expander_Item, this); RaisePropertyChanged(); }
        }
        private float _ratio;

        public float Ratio
        {
            get { return _ratio; }
            set
            {
                // Setting Ratio and then Knee gives two Changed calls with the same model. The
                // first call already sees the new ratio but the old knee.
                _ratio = value; Changed(DevConstants.Expander_Item, this);
                RaisePropertyChanged();
            }
        }
        private float _maxRatio;

        public float MaxRatio
        {
            get { return _maxRatio; }
            set { _maxRatio = value; Changed(DevConstants.Expander_Item, this); RaisePropertyChanged(); }
        }
        private float _minRatio;

        public float MinRatio
        {
            get { return _minRatio; }
            set { _minRatio = value; Changed(DevConstants.Expander_Item, this); RaisePropertyChanged(); }
        }
        private float _knee;

        public float Knee
        {
            get { return _knee; }
            set { _knee = value; Changed(DevConstants.Expander_Item, this); RaisePropertyChanged(); }
        }
        private float _maxKnee;

        public float MaxKnee
        {
            get { return _maxKnee; }
            set { _maxKnee = value; Changed(DevConstants.Expander_Item, this); RaisePropertyChanged(); }
        }
        private float _minKnee;

        public float MinKnee
        {
            get { return _minKnee; }
            set { _minKnee = value; Changed(DevConstants.Expander_Item, this); RaisePropertyChanged(); }
        }
        private bool _ON_OFF;

        /// <summary>
        /// The on/off flag shares the Expander_Item key, so the key alone does not say which
        /// property moved.
        /// </summary>
        public bool ON_OFF
        {
            get { return _ON_OFF; }
            set { _ON_OFF = value; Changed(DevConstants.Expander_Item, this); RaisePropertyChanged(); }
        }

        private bool _IsSelected;

        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; RaisePropertyChanged(nameof(IsSelected)); }
        }

        private System.Windows.Media.PointCollection _points;

        /// <summary>
        /// Only replacing the collection raises property change; editing points inside it never
        /// runs this setter or Changed.
        /// </summary>
        public System.Windows.Media.PointCollection Points
        {
            get { return _points; }
            set { _points = value; RaisePropertyChanged(); }
        }

        public event Action<string, ExtenderModel> ChangedEvent;
    }
}
