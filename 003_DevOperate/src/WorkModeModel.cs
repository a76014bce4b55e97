/*
 * Shows a ProWorkMode for one channel. The constructor copies the mode's name, index and current
 * WorkMode and builds a "channel : mode" caption. It then registers a handler through SetEvent.
 * When the handler runs, it replaces WorkMode and rebuilds the caption, so bound views get a
 * notification for each.
 */
using Prism.Mvvm;
using System;

namespace DevOperate
{
    /// <summary>
    /// USBC模式更改模型  渠道：工作模式
    /// </summary>
    public class WorkModeModel : BindableBase
    {
        public string ProName
        {
            get => _proName;
            set => SetProperty(ref _proName, value);
        }
        private string _proName;

        /// <summary>
        /// Channel and Index are plain auto-properties that raise no notification. Only the
        /// constructor sets them here.
        /// </summary>
        public string Channel { get; set; }

        public int Index { get; set; }

        public string ModeChannel
        {
            get => _modeChannel;
            set => SetProperty(ref _modeChannel, value);
        }
        private string _modeChannel;

        public bool Visible
        {
            get => _visible;
            set => SetProperty(ref _visible, value);
        }
        private bool _visible;

        public WorkMode WorkMode
        {
            get => _workMode;
            set => SetProperty(ref _workMode, value);
        }
        private WorkMode _workMode;

        public WorkModeModel(ProWorkMode mode,string channel)
        {
            ProName = mode.ProName;
            Channel = channel;
            Index = mode.Index;
            WorkMode = mode.WorkMode;
            // With channel "L" and a mode whose ToString gives "M", the caption is "L : M". A null
            // WorkMode gives "L : ".
            ModeChannel = $"{Channel} : {WorkMode?.ToString()}";
            // The handler is registered last, so a callback finds Channel and the other copied
            // values already set.
            mode.SetEvent(Mode_WorkModeChangedEvent);
        }

        private void Mode_WorkModeChangedEvent(WorkMode mode)
        {
            WorkMode = mode;
            // ModeChannel is derived from WorkMode. It is rebuilt here right after
            // WorkMode so the text never lags the mode.
            ModeChannel = $"{Channel} : {WorkMode?.ToString()}";
        }
    }
}
