/*
 * Bindable per-channel model of amplifier limit settings that also turns view commands into events
 * carrying the model itself. Both commands are created lazily on first read and then reused, so
 * every binding gets the same instance. When a command runs, its string parameter and this object
 * are passed to ValueChange or GotFocusEvent. One listener can then serve many channel models and
 * tell which field was touched. Listeners must subscribe before the view executes the command,
 * because with none attached the call does nothing.
 */
using Mconsole.Modules.Models.AMP;
using DevOperate;
using System;
using System.Collections.ObjectModel;
using Mconsole.Controls;
using Mconsole.Commom;

using Prism.Mvvm;
using Prism.Commands;

namespace Mconsole.Modules.Models.FunctionModule.AMP
{
    public partial class AMPLimitStateModel : BindableBase
    {
        #region Private
        private ProChanel_Name_Set _chanel_Name;
        private ProBypass _limitBypass;
        private ProPeakDrc _limit;
        private uint _UIModel;
        private ArrayFloatModel _powerLimit;
        private ArrayFloatModel _voltageLimit;
        private ArrayFloatModel _electricCurrentLimit;
        private ProAMPOutMode _AMPOutMode;
        private ArrayFloatModel _impedance;
        /// <summary>
        /// SetProperty compares array references, so changing an element in place raises no
        /// notification. Assign a new array to refresh bindings.
        /// </summary>
        private float[] _ImpedanceList;
        private WorkModeModel _workModeJob;


        #endregion

        #region Prop
        //通道名字
        public ProChanel_Name_Set Chanel_Name { get { return _chanel_Name; } set { SetProperty<ProChanel_Name_Set>(ref this._chanel_Name, value); } }
        //放大器旁通设置
        public ProBypass LimitBypass { get { return _limitBypass; } set { SetProperty<ProBypass>(ref this._limitBypass, value); } }
        //放大器过保护
        public ProPeakDrc Limit { get { return _limit; } set { SetProperty<ProPeakDrc>(ref this._limit, value); } }
        //放大器功率/电压 上限
        public uint UIModel { get { return _UIModel; } set { SetProperty(ref this._UIModel, value); } }
        //放大器功率上限
        public ArrayFloatModel PowerLimit { get { return _powerLimit; } set { SetProperty<ArrayFloatModel>(ref this._powerLimit, value); } }
        //放大器电压上限
        public ArrayFloatModel VoltageLimit { get { return _voltageLimit; } set { SetProperty<ArrayFloatModel>(ref this._voltageLimit, value); } }
        //放大器电流上限
        public ArrayFloatModel ElectricCurrentLimit { get { return _electricCurrentLimit; } set { SetProperty<ArrayFloatModel>(ref this._electricCurrentLimit, value); } }
        //力放大器输出模式
        public ProAMPOutMode AMPOutMode { get { return _AMPOutMode; } set { SetProperty<ProAMPOutMode>(ref this._AMPOutMode, value); } }
        //放大器输出阻抗
        public ArrayFloatModel Impedance { get { return _impedance; } set { SetProperty<ArrayFloatModel>(ref this._impedance, value); } }
        //放大器输出阻抗
        public float[] ImpedanceList { get { return _ImpedanceList; } set { SetProperty<float[]>(ref this._ImpedanceList, value); } }
        //放大器工作模式
        public WorkModeModel WorkModeJob { get { return _workModeJob; } set { SetProperty(ref this._workModeJob, value); } }

        #endregion

        #region Command && Action && Event
        private DelegateCommand<string> _valueChangeCommand;
        public DelegateCommand<string> ValueChangeCommand
        {
            get
            {
                // The command is built only on the first read. Later reads return the same
                // command, so a second delegate is never created.
                if (_valueChangeCommand == null)
                    _valueChangeCommand = new DelegateCommand<string>(Funciton_Action);
                return _valueChangeCommand;
            }
        }
        /// <summary>
        /// The first argument is whatever string the view passes as the command parameter. The
        /// second is the model that raised it.
        /// </summary>
        public event Action<String, AMPLimitStateModel> ValueChange;
        private void Funciton_Action(string obj)
        {
            // The null-conditional call skips invocation when no handler is subscribed, instead of
            // throwing.
            ValueChange?.Invoke(obj, this);
        }

        private DelegateCommand<string> _gotFocusCommand;
        public DelegateCommand<string> GotFocusCommand
        {
            get
            {
                if (_gotFocusCommand == null)
                    _gotFocusCommand = new DelegateCommand<string>(GotFocusEvent_Action);
                return _gotFocusCommand;
            }
        }
        public event Action<String, AMPLimitStateModel> GotFocusEvent;
        private void GotFocusEvent_Action(string obj)
        {
            // This follows the same pattern as ValueChange but uses a separate event, so focus and
            // value changes can be handled apart.
            GotFocusEvent?.Invoke(obj, this);
        }

        #endregion

        #region 新增的链接属性（2018/3/21）
        private ProPhantomPower _sensitivity;                            // 灵敏度
        private ObservableCollection<ComboxItemUInt16> _sensitivityList; //灵敏度列表
        #endregion

        #region （2018/4/3）
        /// <summary>
        /// This value is only stored and announced here. No code in this class reads it before
        /// changing other values.
        /// </summary>
        private bool _isLock;                                            //是否允许设置
        #endregion

        public ProPhantomPower Sensitivity { get { return _sensitivity; } set { SetProperty(ref this._sensitivity, value); } }
        /// <summary>
        /// Replacing the list notifies bindings. Edits inside it are reported by the collection's
        /// own change events.
        /// </summary>
        public ObservableCollection<ComboxItemUInt16> SensitivityList { get { return _sensitivityList; } set { SetProperty(ref this._sensitivityList, value); } }
        public bool IsLock { get { return _isLock; } set { SetProperty(ref this._isLock, value); } }
    }
}
