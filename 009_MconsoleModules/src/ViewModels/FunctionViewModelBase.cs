/*
 * Base view model for a device function panel. It keeps the device state that was current when the
 * panel was built. It passes channel selections of its own channel type on to subclasses and
 * relays the close and maximize buttons to callbacks that a subclass registers. It also clamps a
 * typed gain to its channel's limits and sends it. The constructor reads CSysMess once, so a later
 * change of current device does not reach an existing panel. Subclasses add behaviour by
 * overriding the empty virtual hooks.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.MVVM;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using Mconsole.Services;


namespace Mconsole.Modules.ViewModels
{
    public partial class FunctionViewModelBase : RegionViewModelBase, IDisposable, ILanguage
    {
        /// <summary>
        /// The panel works on the device selected when it is created; a channel picked there is
        /// handed to DevSelectChannelEvent.
        /// </summary>
        public FunctionViewModelBase()
        {
            mess = CSysMess.CurMess;
            devRelatedInfo = CSysMess.CurDevRel;
            // With no device or no event source, the panel never receives channel selections, but
            // the commands below are still created.
            if (mess?.Events != null)
                mess.Events.SelectChannelEvent += SelectChannelEvent;
            CloseCommand = new DelegateCommand(CloseClick);
            MaxCommand = new DelegateCommand(MaxClick);
            // The string command parameter goes straight to the virtual ViewToChannelSelect, and
            // TypedGainCommand passes the edited ProGain block to TypedGain.
            SelectChannelCommand = new DelegateCommand<string>(ViewToChannelSelect);
            TypedGainCommand = new DelegateCommand<ProGain>(TypedGain);
        }

        private DevMess mess;
        /// <summary>
        /// The device the panel was created for.
        /// </summary>
        public DevMess CurMess
        {
            get
            {
                return mess;
            }
        }
        private DevRelatedInfo devRelatedInfo;
        /// <summary>
        /// Read-only like CurMess.
        /// </summary>
        public DevRelatedInfo CurDevRel { get { return devRelatedInfo; } }
        /// <summary>
        /// 通道选择类型
        /// </summary>
        public Enum_Channel_Type ChannelType { get; set; }
        //根据组名进行查找数据

        private string _GroupName = string.Empty;
        public string GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                _GroupName = value;
            }
        }

        private string _Title = string.Empty;
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        private string _Key;
        /// <summary>
        /// 通道选择后将通道名返回到此处进行查询
        /// </summary>
        public string Key
        {
            get { return _Key; }
            set
            {
                _Key = value;
            }
        }

        private string _guid;
        public string guid
        {
            get { return _guid; }
            set
            {
                _guid = value;
                // Only guid and the command properties raise PropertyChanged; GroupName, Title and
                // Key change without notification.
                this.RaisePropertyChanged("guid");
            }
        }


        /// <summary>
        /// 关闭窗口的命令
        /// </summary>
        private DelegateCommand _CloseCommand;
        public DelegateCommand CloseCommand
        {
            get
            {
                return _CloseCommand;
            }
            set
            {
                _CloseCommand = value;
                this.RaisePropertyChanged("CloseCommand");
            }
        }

        /// <summary>
        /// 全屏命令
        /// </summary>

        private DelegateCommand _MaxCommand;
        public DelegateCommand MaxCommand
        {
            get
            {
                return _MaxCommand;
            }
            set
            {
                _MaxCommand = value;
                this.RaisePropertyChanged("MaxCommand");
            }
        }

        /// <summary>
        /// 切换通道选择界面的命令
        /// </summary>

        private DelegateCommand<string> _SelectChannelCommand;
        public DelegateCommand<string> SelectChannelCommand
        {
            get
            {
                return _SelectChannelCommand;
            }
            set
            {
                _SelectChannelCommand = value;
                this.RaisePropertyChanged("SelectChannelCommand");
            }
        }

        /// <summary>
        /// Protected counter for subclasses; it starts at -1, and an sbyte holds -128 to 127.
        /// </summary>
        protected sbyte funStepCount = -1;

        public virtual void CloseClick()
        {
            Close_Event?.Invoke();
        }

        public virtual void MaxClick()
        {
            Max_Event?.Invoke();
        }

        #region 窗口按钮事件的命令回调注册
        /// <summary>
        /// These are set only through RegisterClose; with nothing registered, the ?.Invoke calls
        /// make the buttons do nothing.
        /// </summary>
        private event Action Close_Event;

        private event Action Max_Event;

        /// <summary>
        /// 链接窗口按钮到子类ViewModel的命令回调
        /// </summary>
        /// <param name="CloseAction">未保存，直接退出</param>
        public void RegisterClose(Action CloseAction)
        {
            // Plain assignment replaces any earlier callback rather than adding one, and this
            // overload leaves Max_Event as it was.
            this.Close_Event = CloseAction;
        }

        /// <summary>
        /// 链接窗口按钮到子类ViewModel的命令回调
        /// </summary>
        /// <param name="CloseAction">未保存，直接退出</param>
        /// <param name="MaxAction">全屏</param>
        public void RegisterClose(Action CloseAction, Action MaxAction)
        {
            this.Close_Event = CloseAction;//退出回调
            this.Max_Event = MaxAction;//最大化回调
        }

        #endregion



        /// <summary>
        /// 方法作用是创建数据之前先清理上一次残留的值
        /// </summary>
        public virtual void CreateData()
        {

        }

        /// <summary>Sends the gain typed into a gain block of the panel's channels (TypedGain).</summary>
        public DelegateCommand<ProGain> TypedGainCommand { get; }

        /// <summary>
        /// The gain typed into a gain block of the panel's channels, held within its channel's
        /// limit, is shown and goes to the device: the panel's own command sends it, once.
        /// </summary>
        protected void TypedGain(ProGain block)
        {
            Gain gain = block?.Gain;
            if (gain == null) return;
            // Finds the block's channel by reference, scanning the per-type gain map for the entry
            // whose value is this block. If no entry matches, FirstOrDefault yields a default pair
            // whose Key is null.
            string channel = CurMess?.Get_Gain_For_Type(ChannelType)?.FirstOrDefault(p => p.Value == block).Key;
            // Limit stays null when the channel is unknown, missing from the limit map, or has no
            // Limit, and the gain is then sent unclamped.
            Gain_Limit limit = channel == null ? null : CurMess.Get_Gain_Limit_For_Type(ChannelType)?.GetValueOrDefault(channel)?.Limit;
            if (limit != null)
                gain.Value = Math.Min(Math.Max(gain.Value, limit.MinGainLimit), limit.MaxGainLimit);
            // Writes the gain object back through the block's setter, so the block holds the
            // clamped value before it is sent.
            block.Gain = gain;
            // Sends with the device info captured at construction; if no instance exists, nothing
            // is sent.
            DevOperateRelevantMethod.Instance?.SendGain(CurDevRel, block);
        }

        /// <summary>
        /// Empty here; subclasses override it to release what they hold.
        /// </summary>
        public virtual void Dispose()
        {
        }


        private void SelectChannelEvent(string channel, Enum_Channel_Type type)
        {
            // Selections of any other channel type are ignored, so ChannelType must be set before
            // selections arrive or the enum's default value is what gets matched.
            if (type == ChannelType)//不是注册的指定类型直接返回
            {
                this.DevSelectChannelEvent(channel);//虚函数实现回调
            }
        }

        /// <summary>
        /// 切换通道选择界面回调
        /// </summary>
        protected virtual void DevSelectChannelEvent(string channel)
        {

        }
        #region 通过外在原因手动执行切换
        /// <summary>
        /// 用于指定切换判断
        /// </summary>
        /// <param name="channel"></param>
        protected virtual void ViewToChannelSelect(string channel)
        {

        }
        #endregion

        public virtual void LanguageSwitching(string Lang)
        {
        }

        /// <summary>
        /// The panel starts locked; the setter only stores the value and neither raises a
        /// notification nor calls OnPresetLocChanged_Action.
        /// </summary>
        private bool _lock = true;
        /// <summary>
        /// 预设执行时，禁用界面元素
        /// </summary>
        public bool Lock
        {
            get { return _lock; }
            set { _lock = value; }
        }

        /// <summary>
        /// 切换预设按钮锁定状态时调用
        /// </summary>
        protected virtual void OnPresetLocChanged_Action()
        {

        }
    }
}
