/*
 * Wraps one WorkMode as the block's ByteData(3) field. Clone gives the copy its own WorkMode,
 * SetEvent hooks a handler onto the current WorkMode's change event, and AudioData returns that
 * instance.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 工作模式参数
    /// </summary>
    public partial class ProWorkMode : ProBase, ICloneable, IAudioData<WorkMode>
    {
        private WorkMode _workMode = new WorkMode();

        [ByteData(3)]
        public WorkMode WorkMode
        {
            get => _workMode;
            set => SetProperty(ref _workMode, value);
        }

        public object Clone()
        {
            var member = (ProWorkMode)MemberwiseClone();
            member._workMode = (WorkMode)_workMode?.Clone();
            // A null WorkMode stays null in the copy.
            return member;
        }

        /// <summary>
        /// 订阅工作模式改变
        /// </summary>
        public void SetEvent(Action<WorkMode> modeChanged)
        {
            // Subscribes on the instance held now; a WorkMode assigned later through the setter
            // does not carry this handler, and a null WorkMode makes this line throw.
            WorkMode.WorkModeChangedEvent += modeChanged;
        }

        public WorkMode AudioData()
        {
            return WorkMode;
        }
    }
}
