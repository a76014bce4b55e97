/*
 * Shared base for the per-channel processing view models. It holds the channel identity, bypass
 * State, drawn Value and Path, and the Lock flag, and it wires the listeners that keep Lock and
 * State current. Its constructor calls the virtual CreateData, so a derived override runs before
 * the derived constructor body and before any object initializer has set properties such as
 * Channel. ClickCommand publishes a view-pop message carrying this instance when WorkModeJob is
 * set.
 */
using DevOperate;
using Mconsole.Commom.Helper;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Framework;
using Prism.Commands;
using System;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// 所有子类处理逻辑的公共基类
    /// </summary>
    public partial class ProcessViewModelBase :ViewModelBase, IDisposable
    {
        #region 基本参数
        public string Key { get; set; }
        public string guid { get; set; }
        string _code;
        public string Code { get { return _code; } set { _code = value; } }
        string _channel;
        public string Channel { get { return _channel; } set { _channel = value; } }
        bool _state;
        /// <summary>
        /// BYPASS 状态
        /// </summary>
        public bool State { get { return _state; } set { _state = value; } }
        float _value;
        public float Value { get { return _value; } set { _value = value; } }
        Geometry _path;
        public Geometry Path { get { return _path; } set { _path = value; } }
        /// <summary>
        /// Resolves the current device each time it is read, with no cache.
        /// </summary>
        public DevMess CurMess
        {
            get
            {
                return CSysMess.CurMess;
            }
        }
        /// <summary>
        /// Resolves the device per read in the same way as CurMess.
        /// </summary>
        public DevRelatedInfo CurDevRel
        {
            get
            {
                return CSysMess.CurDevRel;
            }
        }
        public Enum_Channel_Type _channelType;
        /// <summary>
        /// 当前处理器处理的通道类别
        /// </summary>
        public Enum_Channel_Type ChannelType
        {
            get { return _channelType; }
            set { _channelType = value; }
        }
        public Enum_SpeakerType _speakerType;
        /// <summary>
        /// 当前处理器处理通道的类型 1、扬声器；2、话放
        /// </summary>
        public Enum_SpeakerType SpeakerType
        {
            get { return _speakerType; }
            set { _speakerType = value; }
        }
        bool _lock;
        /// <summary>
        /// Written by GetLockState and by the type-change handler in CreateData; whichever runs
        /// last decides the value.
        /// </summary>
        public bool Lock
        {
            get { return _lock; }
            set { _lock = value; }
        }
        #endregion
        #region 命令定义
        /// <summary>
        ///  任务命令
        /// </summary>
        private DelegateCommand _clickCommand;
        #endregion

        WorkModeModel _workModeJob;
        /// <summary>
        /// 处理器混音画图资料
        /// </summary>
        public WorkModeModel WorkModeJob { get { return _workModeJob; } set { _workModeJob = value; } }
        /// <summary>
        /// 初始化创建数据集
        /// </summary>
        public virtual void CreateData()
        {
            //触发订阅监听
            ValueChangeListener(ConstSpeakerPreset.PadoateSpeaerPreset, (a, b, c) =>
            {
                PresetLockParam_LockObjectChanged();
            });
            //触发订阅监听
            ValueChangeListener(ConstSpeakerPreset.PadoateTelphone, (a, b, c) =>
            {
                PresetLockParam_LockObjectChanged();
            });

            #region Model更改注册
            // The key is lowercased before it is compared with ProBypass.Keyword. The channel
            // argument is ignored, so a match clears State and ValueLine on every instance that
            // subscribed.
            StoreConfig.CircuitCleaning += (key, channal) => {

                switch (key.ToLower())
                {
                    case ProBypass.Keyword:
                        State = false;
                        ValueLine = null;
                        break;
                }
            };
            #endregion
            // A true argument always locks. A false argument sets Lock to the inverse of State, so
            // a bypassed channel (State true) is unlocked.
            AppInstance.Instance.TypeChangedEvent += (bl) =>
            {
                if (!bl)
                {
                    if (State)
                        Lock = false;
                    else
                        Lock = true;
                }
                else
                {
                    Lock = true;
                }
            };
        }
        /// <summary>
        /// The channel argument is ignored; the state is recomputed for this instance's own
        /// Channel.
        /// </summary>
        public virtual void Speaker_Preset_Lock_Flag_LockFlagChanged(string channel)
        {
            GetLockState();
        }
        public virtual void PresetLockParam_LockObjectChanged()
        {
            GetLockState();
        }
        public ProcessViewModelBase()
        {
            CreateData();
        }
        #region 锁控制

        void GetLockState()
        {
            // Asks PresetLockHelper for the lock state of the current device using this instance's
            // Channel, ChannelType and SpeakerType.
            Lock = PresetLockHelper.GetSpeakerLockState(CurMess, Channel, ChannelType, SpeakerType);
        }
        #endregion
        #region 公共命令
        public DelegateCommand ClickCommand
        {
            get
            {
                if (_clickCommand == null)
                    _clickCommand = new DelegateCommand(Click);
                return _clickCommand;
            }
        }
        /// <summary>
        /// The action publishes only when WorkModeJob is set, and it swallows any exception from
        /// publishing. It is passed to RunBreatheTaskFactory rather than run inline.
        /// </summary>
        private void Click()
        {
            Action act = () =>
            {
                if (WorkModeJob != null)
                {
                    try
                    {
                        MessageEvents.EventPublish(new MessageEventArgs { Message = new string[1] { ConstMessage.MsgViewPop }, Param = this });
                    }
                    catch { }
                }
            };
            RunBreatheTaskFactory(true, act, null);
        }
        /// <summary>
        /// 窗口关闭时
        /// </summary>
        public virtual void Dispose()
        {
            //目前无效，不调用
        }
        #endregion
    }
}
