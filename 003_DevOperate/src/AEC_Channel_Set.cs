/*
 * Holds one AEC channel-selection record as a bindable model: a Path byte plus three placeholder
 * bytes tagged with ByteData ordinals 1 to 4, and an IsEnabled flag that has no ByteData tag and
 * starts true. Changing Path raises PathChangedEvent, and Clone gives a field-by-field copy.
 */
using AppHelper.Attributes;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    [Serializable]
    public class AEC_Channel_Set : DevBaseModel, ICloneable
    {
        private byte _path = 0;
        [ByteData(1)]
        public byte Path
        {
            get { return _path; }
            // PathChanged runs only when SetProperty reports a real change, so assigning the
            // current value again notifies nobody.
            set { if (SetProperty(ref _path, value)) PathChanged(); }
        }

        [ByteData(2)]
        public byte Unused1 { get; set; } = 0;
        [ByteData(3)]
        public byte Unused2 { get; set; } = 0;
        [ByteData(4)]
        public byte Unused3 { get; set; } = 0;
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }

        #region 状态改变事件
        /// <summary>
        /// 通道号改变的通知
        /// </summary>
        public event Action<string> PathChangedEvent;
        /// <summary>
        /// 通道号改变时发出通知
        /// </summary>
        private void PathChanged()
        {
            // Listeners receive the model's channel, not the new path value, and nothing happens
            // without a subscriber.
            if (this.PathChangedEvent != null)
                this.PathChangedEvent(Channal);
        }
        #endregion

        /******************************************************************************/
        #region 深复制
        public object Clone()
        {
            // MemberwiseClone copies every field, including the event's delegate, so the copy
            // keeps the same PathChangedEvent subscribers.
            return this.MemberwiseClone() as AEC_Channel_Set;
        }
        #endregion
    }
}
