/*
 * Holds one speaker output channel's state for the preset dialogs: channel numbers and names,
 * output mode, preset name, selectable channel types, a lock flag and a tick that puts the channel
 * in a new preset. Two parallel groups, export and lock, each mirror eleven per-function booleans
 * into a bit mask at bits 1 to 11 through a shared helper, and each can rebuild its booleans from
 * the mask. Each group's ALL flag only stores itself and raises an event carrying this channel;
 * applying it to the individual checks is left to the subscribers. Clone gives a shallow copy.
 */
using DevOperate;
using Mconsole.Commom.Models;
using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace Mconsole.Modules.Models.FunctionModule.FunctionChildModule
{
    public class SpeakerPreset_ChannelState : BindableBase, ICloneable
    {
        private string _channelNO;
        private string _outNO;
        private string _channelName;
        private WorkModeModel _workModeJob;
        private ProChanel_Name_Set _chanel_Name;
        private string _presetName;
        private List<ComboxItemUInt> _typeList;
        private uint _spkChanType;
        private string _spkChanTypeName;
        private bool _isLock;

        /// <summary>
        /// 通道号
        /// </summary>
        public string ChannelNO
        {
            get { return _channelNO; }
            set { SetProperty(ref _channelNO, value); }
        }
        /// <summary>
        /// UI界面通道序号
        /// </summary>
        public string OutNO
        {
            get { return _outNO; }
            set { SetProperty(ref _outNO, value); }
        }
        /// <summary>
        /// 通道名称
        /// </summary>
        public string ChannelName
        {
            get { return _channelName; }
            set { SetProperty(ref _channelName, value); }
        }

        /// <summary>
        /// 输出模式
        /// </summary>
        public WorkModeModel WorkModeJob
        {
            get { return _workModeJob; }
            set { SetProperty(ref _workModeJob, value); }
        }
        /// <summary>
        /// 输出通道名称信息
        /// </summary>
        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set { SetProperty(ref _chanel_Name, value); }
        }
        /// <summary>
        /// 预置名称
        /// </summary>
        public string PresetName
        {
            get { return _presetName; }
            set { SetProperty(ref _presetName, value); }
        }

        /// <summary>
        /// 通道类型进行选择
        /// </summary>
        public List<ComboxItemUInt> TypeList
        {
            get { return _typeList; }
            set { SetProperty(ref _typeList, value); }
        }

        /// <summary>
        /// 类型进行选择
        /// </summary>
        public uint SpkChanType
        {
            get { return _spkChanType; }
            set { SetProperty(ref _spkChanType, value); }
        }
        /// <summary>
        /// 通道类型名称
        /// </summary>
        public string SpkChanTypeName
        {
            get { return _spkChanTypeName; }
            set { SetProperty(ref _spkChanTypeName, value); }
        }

        #region ALL的是否导出Check

        /// <summary>
        /// 是否全部选择
        /// </summary>
        public event Action<SpeakerPreset_ChannelState> ALLExportCheckChangeEvent;

        private void ALLExportCheckChangeInvoke()
        {
            ALLExportCheckChangeEvent?.Invoke(this);
        }

        /// <summary>
        /// The event fires on every assignment after SetProperty has stored the value, even when
        /// the value is unchanged, so handlers always read the new ALLExportCheck. Setting it
        /// changes neither the individual export checks nor CheckExportStates.
        /// </summary>
        public bool ALLExportCheck
        {
            get => _ALLExportCheck;
            set
            { 
                SetProperty(ref _ALLExportCheck,value);
                ALLExportCheckChangeInvoke();
            }
        }
        private bool _ALLExportCheck = true;

        /// <summary>
        /// 导出勾选状态位 - 0表示导出
        /// 一共是15个状态可勾选(开0太麻烦，则只用0表示) 
        /// 位置	功能名称	    1表示导出 0 表示不导出
        /// bit 0	所有设置	    1=该项参数有更新, 0=该项参数无更新
        /// bit 1	FIR参数	        1=FIR参数有更新, 0=FIR参数无更新
        /// bit 2	PEQ参数	        1=PEQ参数有更新, 0=PEQ参数无更新      
        /// bit 3	HPF参数	        1=HPF参数有更新, 0=HPF参数无更新
        /// bit 4	LPF参数	        1=LPF参数有更新, 0=LPF参数无更新
        /// bit 5	Delay参数	    1=Delay参数有更新, 0=Delay参数无更新
        /// bit 6	Gain参数	    1=Gain参数有更新, 0=Gain参数无更新
        /// bit 7	Phase参数	    1=Phase参数有更新, 0=Phase参数无更新
        /// bit 8	BG Comp参数	    1=当前带有Comp参数的, 0=当前不带有Comp参数
        /// bit 9	Limit参数	    1=Limit参数有更新, 0=Limit参数无更新
        /// bit 10	DEQ参数	        1=DEQ参数有更新, 0=DEQ参数无更新
        /// bit 11	输出模式参数	1=是输出模式切换,    0=不是输出模式切换 
        /// bit 12	LOH 电平衰减    1=LOH 电平衰减有更新,0=LOH 电平衰减无更新
        /// </summary>
        public uint CheckExportStates
        {
            // The setter stores the mask only; the eleven export booleans keep their old values
            // until UpdateCheckPropertiesFromStates copies the bits back into them.
            get => _checkExportStates;
            set => _checkExportStates = value;
        }
        /// <summary>
        /// Starts with bits 1 to 11 set, matching every export check that starts true.
        /// </summary>
        private uint _checkExportStates = 0xFFE;

        /// <summary>
        /// Each export check setter stores its field, then sets or clears its own bit in
        /// CheckExportStates, running from Fir at bit 1 to OutMode at bit 11 in the order of the
        /// table above. These setters raise no PropertyChanged, so a bound view is not told when
        /// code changes them.
        /// </summary>
        public bool FirExportCheck
        {
            get => _firExportCheck;
            set{ _firExportCheck = value; UpdateExportCheckStates(1, value); }
        }
        private bool _firExportCheck = true;
        public bool PeqExportCheck
        {
            get => _peqExportCheck;
            set{ _peqExportCheck = value; UpdateExportCheckStates(2, value); }
        }
        private bool _peqExportCheck = true;

        public bool HpfExportCheck
        {
            get => _HpfExportCheck;
            set{ _HpfExportCheck = value; UpdateExportCheckStates(3, value); }
        }
        private bool _HpfExportCheck = true;

        public bool LpfExportCheck
        {
            get => _LpfExportCheck;
            set{ _LpfExportCheck = value; UpdateExportCheckStates(4, value); }
        }
        private bool _LpfExportCheck = true;
        public bool DelayExportCheck
        {
            get => _delayExportCheck;
            set{ _delayExportCheck = value; UpdateExportCheckStates(5, value); }
        }
        private bool _delayExportCheck = true;

        public bool GainExportCheck
        {
            get => _gainExportCheck;
            set{ _gainExportCheck = value; UpdateExportCheckStates(6, value); }
        }
        private bool _gainExportCheck = true;
        public bool PhaseExportCheck
        {
            get => _phaseExportCheck;
            set{_phaseExportCheck = value;UpdateExportCheckStates(7, value);}
        }
        private bool _phaseExportCheck = true;

        public bool CompExportCheck
        {
            get => _compExportCheck;
            set{_compExportCheck = value;UpdateExportCheckStates(8, value);}
        }
        private bool _compExportCheck = true;

        public bool LimitExportCheck
        {
            get => _limitExportCheck;
            set{_limitExportCheck = value;UpdateExportCheckStates(9, value);}
        }
        private bool _limitExportCheck = true;

        public bool DeqExportCheck
        {
            get => _DeqExportCheck;
            set { _DeqExportCheck = value; UpdateExportCheckStates(10, value); }
        }
        private bool _DeqExportCheck = true;
        public bool OutModeExportCheck
        {
            get => _OutModeExportCheck;
            set { _OutModeExportCheck = value; UpdateExportCheckStates(11, value); }
        }
        private bool _OutModeExportCheck = true;
        /// <summary>
        /// Changes one bit and leaves all others alone; the callers pass positions 1 to 11.
        /// Example: unchecking Delay (bit 5) from 0xFFE gives 0xFFE &amp; ~0x20 = 0xFDE, and
        /// checking it again ORs 0x20 back in to give 0xFFE.
        /// </summary>
        private void UpdateExportCheckStates(int bitPosition, bool isChecked)
        {
            if (isChecked)
                CheckExportStates = (uint)(CheckExportStates | (1 << bitPosition));
            else
                CheckExportStates = (uint)(CheckExportStates & ~(1 << bitPosition));
        }

        /// <summary>
        /// Rebuilds the eleven export booleans by testing bits 1 to 11 of the mask. Each assignment
        /// passes through its setter, which writes the same bit back, so the mask ends as it began;
        /// bit 0 and bits above 11 are neither read nor changed. Example: a mask of 0x006 leaves
        /// only FirExportCheck and PeqExportCheck true.
        /// </summary>
        private void UpdateCheckPropertiesFromStates()
        {
            FirExportCheck = (CheckExportStates &  (1 << 1)) != 0;
            PeqExportCheck = (CheckExportStates & (1 << 2)) != 0;
            HpfExportCheck = (CheckExportStates & (1 << 3)) != 0;
            LpfExportCheck = (CheckExportStates & (1 << 4)) != 0;
            DelayExportCheck = (CheckExportStates & (1 << 5)) != 0;
            GainExportCheck = (CheckExportStates & (1 << 6)) != 0;
            PhaseExportCheck = (CheckExportStates & (1 << 7)) != 0;
            CompExportCheck = (CheckExportStates & (1 << 8)) != 0;
            LimitExportCheck = (CheckExportStates & (1 << 9)) != 0;
            DeqExportCheck = (CheckExportStates & (1 << 10)) != 0;
            OutModeExportCheck = (CheckExportStates & (1 << 11)) != 0;
        }
        #endregion

        #region ALL的是否参数锁定状态

        /// <summary>
        /// 是否全部选择
        /// </summary>
        public event Action<SpeakerPreset_ChannelState> ALLLocktCheckChangeEvent;

        private void ALLLockCheckChangeInvoke()
        {
            ALLLocktCheckChangeEvent?.Invoke(this);
        }

        /// <summary>
        /// Works like ALLExportCheck: the value is stored, then ALLLocktCheckChangeEvent fires with
        /// this channel on every assignment. The individual lock checks and CheckLockStates are
        /// left as they are.
        /// </summary>
        public bool ALLLockCheck
        {
            get => _ALLLockCheck;
            set
            {
                SetProperty(ref _ALLLockCheck, value);
                ALLLockCheckChangeInvoke();
            }
        }
        private bool _ALLLockCheck = true;

        /// <summary>
        /// The lock mask uses the same bit layout as CheckExportStates. Assigning it directly does
        /// not update the lock booleans until UpdateLockPropertiesFromStates runs.
        /// </summary>
        public uint CheckLockStates
        {
            get => _checkLockStates;
            set => _checkLockStates = value;
        }
        /// <summary>
        /// Starts with bits 1 to 11 set, matching every lock check that starts true.
        /// </summary>
        private uint _checkLockStates = 0xFFE;

        /// <summary>
        /// Each lock check setter stores its field and updates its bit in CheckLockStates, from Fir
        /// at bit 1 to OutMode at bit 11. Like the export checks, these setters raise no change
        /// notification.
        /// </summary>
        public bool FirLockCheck
        {
            get => _firLockCheck;
            set { _firLockCheck = value; UpdateLockCheckStates(1, value); }
        }
        private bool _firLockCheck = true;
        public bool PeqLockCheck
        {
            get => _peqLockCheck;
            set { _peqLockCheck = value; UpdateLockCheckStates(2, value); }
        }
        private bool _peqLockCheck = true;

        public bool HpfLockCheck
        {
            get => _HpfLockCheck;
            set { _HpfLockCheck = value; UpdateLockCheckStates(3, value); }
        }
        private bool _HpfLockCheck = true;

        public bool LpfLockCheck
        {
            get => _LpfLockCheck;
            set { _LpfLockCheck = value; UpdateLockCheckStates(4, value); }
        }
        private bool _LpfLockCheck = true;
        public bool DelayLockCheck
        {
            get => _delayLockCheck;
            set { _delayLockCheck = value; UpdateLockCheckStates(5, value); }
        }
        private bool _delayLockCheck = true;

        public bool GainLockCheck
        {
            get => _gainLockCheck;
            set { _gainLockCheck = value; UpdateLockCheckStates(6, value); }
        }
        private bool _gainLockCheck = true;
        public bool PhaseLockCheck
        {
            get => _phaseLockCheck;
            set { _phaseLockCheck = value; UpdateLockCheckStates(7, value); }
        }
        private bool _phaseLockCheck = true;

        public bool CompLockCheck
        {
            get => _compLockCheck;
            set { _compLockCheck = value; UpdateLockCheckStates(8, value); }
        }
        private bool _compLockCheck = true;

        public bool LimitLockCheck
        {
            get => _limitLockCheck;
            set { _limitLockCheck = value; UpdateLockCheckStates(9, value); }
        }
        private bool _limitLockCheck = true;

        /// <summary>
        /// 自然是ExCheck 导出箱体， 不用设置LOCK
        /// </summary>
        public bool DEQLockCheck
        {
            get => _deqLockCheck;
            set { _deqLockCheck = value; UpdateLockCheckStates(10, value); }
        }
        private bool _deqLockCheck = true;
        /// <summary>
        /// 自然是ExCheck 导出箱体， 不用设置LOCK
        /// </summary>

        public bool OutModeLockCheck
        {
            get => _OutModelLockCheck;
            set { _OutModelLockCheck = value; UpdateLockCheckStates(11, value); }
        }
        private bool _OutModelLockCheck = true;


        /// <summary>
        /// Uses the same set-or-clear logic as UpdateExportCheckStates, but on CheckLockStates.
        /// Example: unchecking GainLockCheck (bit 6) from 0xFFE gives 0xFFE &amp; ~0x40 = 0xFBE.
        /// </summary>
        private void UpdateLockCheckStates(int bitPosition, bool isChecked)
        {
            if (isChecked)
                CheckLockStates = (uint)(CheckLockStates | (1 << bitPosition));
            else
                CheckLockStates = (uint)(CheckLockStates & ~(1 << bitPosition));
        }

        /// <summary>
        /// Copies bits 1 to 11 of CheckLockStates back into the lock booleans. Each setter rewrites
        /// the bit it just read, so the mask is left unchanged. A mask of 0 turns every lock check
        /// false.
        /// </summary>
        private void UpdateLockPropertiesFromStates()
        {
            FirLockCheck = (CheckLockStates & (1 << 1)) != 0;
            PeqLockCheck = (CheckLockStates & (1 << 2)) != 0;
            HpfLockCheck = (CheckLockStates & (1 << 3)) != 0;
            LpfLockCheck = (CheckLockStates & (1 << 4)) != 0;
            DelayLockCheck = (CheckLockStates & (1 << 5)) != 0;
            GainLockCheck = (CheckLockStates & (1 << 6)) != 0;
            PhaseLockCheck = (CheckLockStates & (1 << 7)) != 0;
            CompLockCheck = (CheckLockStates & (1 << 8)) != 0;
            LimitLockCheck = (CheckLockStates & (1 << 9)) != 0;
            DEQLockCheck = (CheckLockStates & (1 << 10)) != 0;
            OutModeLockCheck = (CheckLockStates & (1 << 11)) != 0;
        }
        #endregion
        /// <summary>
        /// IsLock is independent of ALLLockCheck and CheckLockStates; nothing in this class sets
        /// one from the other.
        /// </summary>
        public bool IsLock
        {
            get { return _isLock; }
            set { SetProperty(ref _isLock, value); }
        }

        /// <summary>
        /// Nullable, so it can hold an indeterminate state as well as true and false; it starts as
        /// null.
        /// </summary>
        private bool? _checked;
        /// <summary>Ticked in the create preset dialog: the channel is part of the new preset.</summary>
        public bool? Checked
        {
            get { return _checked; }
            set { SetProperty(ref _checked, value); }
        }


        /// <summary>
        /// MemberwiseClone copies every field as it stands. WorkModeJob, Chanel_Name and TypeList
        /// stay shared with the original, so changes inside them show in both copies. The two event
        /// delegates are copied too, which means the clone raises its ALL events to the original's
        /// subscribers.
        /// </summary>
        public object Clone()
        {
            return (SpeakerPreset_ChannelState)this.MemberwiseClone();
        }
    }
}
