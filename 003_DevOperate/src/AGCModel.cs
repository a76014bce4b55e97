/*
 * Holds the limits and unit labels that bound an AGC channel's attack threshold, target threshold,
 * ratio, attack and release settings, plus a selection flag, a point collection and a text-box
 * command. The range and unit properties are plain stored values with no checks or change
 * notification, so nothing keeps a Min value below its Max, and only IsSelected notifies bindings.
 * A view that selects this channel calls SelectChannelInvoke, which hands the given name and this
 * instance to the subscribers of SelectChannelEvent.
 */
using DevOperat;
using Prism.Commands;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Web.Script.Serialization;

namespace DevOperate
{
    #region AGC模型类
    /// <summary>
    /// COM-visible, so the public members can be reached through COM as well as through .NET.
    /// </summary>
    [ComVisibleAttribute(true)]
    public class AGCModel  : ProBaseModel
    {

        #region AGC属性范围等信息

        private float _maxAttackThrd;

        public float MaxAttackThrd
        {
            get { return _maxAttackThrd; }
            set { _maxAttackThrd = value; }
        }

        private float _maxTargetThrd;

        public float MaxTargetThrd
        {
            get { return _maxTargetThrd; }
            set { _maxTargetThrd = value; }
        }

        private float _maxRatio;

        public float MaxRatio
        {
            get { return _maxRatio; }
            set { _maxRatio = value; }
        }

        private float _maxAttack;

        public float MaxAttack
        {
            get { return _maxAttack; }
            set { _maxAttack = value; }
        }

        private float _maxRelease;

        public float MaxRelease
        {
            get { return _maxRelease; }
            set { _maxRelease = value; }
        }


        private float _minRelease;

        public float MinRelease
        {
            get { return _minRelease; }
            set { _minRelease = value; }
        }


        private float _minAttack;

        public float MinAttack
        {
            get { return _minAttack; }
            set { _minAttack = value; }
        }

        private float _minRatio;

        public float MinRatio
        {
            get { return _minRatio; }
            set { _minRatio = value; }
        }


        private float _minTargetThrd;

        public float MinTargetThrd
        {
            get { return _minTargetThrd; }
            set { _minTargetThrd = value; }
        }


        private float _minAttackThrd;

        public float MinAttackThrd
        {
            get { return _minAttackThrd; }
            set { _minAttackThrd = value; }
        }

        private string _AttackThrdUnit;

        public string AttackThrdUnit
        {
            get { return _AttackThrdUnit; }
            set { _AttackThrdUnit = value; }
        }

        private string _TargetThrdUnit;

        public string TargetThrdUnit
        {
            get { return _TargetThrdUnit; }
            set { _TargetThrdUnit = value; }
        }

        private string _AttackUnit;

        public string AttackUnit
        {
            get { return _AttackUnit; }
            set { _AttackUnit = value; }
        }

        private string _ReleaseUnit;

        public string ReleaseUnit
        {
            get { return _ReleaseUnit; }
            set { _ReleaseUnit = value; }
        }

        /// <summary>
        /// Not stored with the object in binary serialization, so subscribed handlers are not saved
        /// or restored with the model.
        /// </summary>
        [field: NonSerialized]
        public event Action<string, AGCModel> SelectChannelEvent;
        /// <summary>
        /// Does nothing when no handler is attached; otherwise it passes the name given by the
        /// caller, not one read from this model.
        /// </summary>
        public void SelectChannelInvoke(string Name) {
            if (SelectChannelEvent != null)
            {
                SelectChannelEvent(Name, this);
            }
        }

        private bool _IsSelected;

        public bool IsSelected
        {
            get { return _IsSelected; }
            // Raises the base change notification on every assignment, even when the value is
            // unchanged.
            set { _IsSelected = value;  NotifyPropertyChanged(); }
        }

        private PointCollection _points;
        /// <summary>
        /// Skipped by JavaScriptSerializer, so the collection is left out of any JSON built from
        /// this model with that serializer.
        /// </summary>
        [ScriptIgnore]
        public PointCollection Points
        {
            get { return _points; }
            set { _points = value; }
        }

        private DelegateCommand<object> _valueChangedCommand = null;
        /// <summary>
        /// 文本框属性改变通知
        /// </summary>
        public DelegateCommand<object> ValueChangedCommand
        {
            get
            {
                return _valueChangedCommand;
            }
        }

        private void ValueChanged(object value)
        {
            // Expects an object array whose first item is a FrameworkElement, and any other shape
            // throws InvalidCastException. Convert.ToSingle turns a null Tag into 0 and throws if
            // the Tag is not a number or numeric text.
            var parm = (object[])(value);
            var obj = (FrameworkElement)parm[0];
            if (Convert.ToSingle(obj.Tag) == 1)
            {
            }
        }


        #endregion

        /// <summary>
        /// Creates the command once here, and the getter only returns this instance, so a view
        /// binds to the same command for the model's lifetime.
        /// </summary>
        public AGCModel()
        {
            //文本框值改变命令
            _valueChangedCommand = new DelegateCommand<object>(ValueChanged);     
        }
    }
    #endregion 
}
