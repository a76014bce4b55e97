/*
 * Stores the priority and pre-gain limits of an input auto-mix channel, and turns any edit from
 * its bound text box into a notification carrying the channel name. ValueChangedCommand runs
 * ValueChanged, which ignores the command parameter and calls AutoPropertyChangedInvoke. A
 * subscriber to AutoPropertyChangedEvent therefore learns which channel changed but must read the
 * new values itself.
 */
using DevOperat;
using Prism.Commands;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DevOperate
{
    #region 输入自动混音通道模型类
    [ComVisibleAttribute(true)]
    public class AutoMix_In_Set_Model : ProBaseModel
    {
        #region 自动混音属性范围等信息

        /// <summary>
        /// The range values are plain stored integers with no checks or notification, so nothing
        /// keeps a Min below its Max.
        /// </summary>
        private int _maxPriority;

        public int MaxPriority
        {
            get { return _maxPriority; }
            set { _maxPriority = value; }
        }

        private int _maxPre_Gain;

        public int MaxPre_Gain
        {
            get { return _maxPre_Gain; }
            set { _maxPre_Gain = value; }
        }

        private int _minPre_Gain;

        public int MinPre_Gain
        {
            get { return _minPre_Gain; }
            set { _minPre_Gain = value; }
        }

        private int _minPriority;

        public int MinPriority
        {
            get { return _minPriority; }
            set { _minPriority = value; }
        }

        #endregion

        #region 命令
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
            this.AutoPropertyChangedInvoke();
        }


        #endregion

        #region  通知

        /// <summary>
        /// Raised only by AutoPropertyChangedInvoke below, with this channel's Name. Kept out of binary
        /// serialization so handlers are not saved with the model.
        /// </summary>
        [field: NonSerialized]
        public event Action<string> AutoPropertyChangedEvent;

        public void AutoPropertyChangedInvoke()
        {
            // With no subscriber the call does nothing. Name comes from the base model.
            if (AutoPropertyChangedEvent != null)
            {
                AutoPropertyChangedEvent(this.Name);
            }
        }



        #endregion

        #region 构造函数
        public AutoMix_In_Set_Model()
        {
            // Built once in the constructor, so the getter always returns the same command.
            _valueChangedCommand = new DelegateCommand<object>(ValueChanged);
        }
        #endregion
    }
    #endregion
}
