/*
 * Wraps the sensitivity on/off value as one ByteData field and reports each assignment through
 * SensitivitySwitchChangedEvent.
 */
using AppHelper.Attributes;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    /// <summary>
    /// 灵敏度使能的开关
    /// </summary>
    public class AMP_Sensitivity_OnOff : BindableBase, ICloneable
    {
        private uint _OnOff = 0;
        [ByteData(1)]
        public uint onOff
        {
            get { return _OnOff; }
            // ChangeSensitivitySwitch is called after every assignment, even when SetProperty
            // found the value unchanged, and listeners receive the string "onOff" rather than the
            // value.
            set { SetProperty(ref _OnOff, value);ChangeSensitivitySwitch(nameof(onOff)); }
        }

        /// <summary>
        /// 灵敏度开关改变的通知
        /// </summary>
        public event Action<string> SensitivitySwitchChangedEvent;
        /// <summary>
        /// sensitivity_on_off
        /// </summary>
        /// <param name="str"></param>
        public void ChangeSensitivitySwitch(string str)
        {
            if (this.SensitivitySwitchChangedEvent != null)
                this.SensitivitySwitchChangedEvent(str);
        }
        /******************************************************************************/
        #region 深复制
        public object Clone()
        {
            // The copy keeps the original's event subscribers, since MemberwiseClone copies the
            // delegate field.
            return this.MemberwiseClone() as AMP_Sensitivity_OnOff;
        }
        #endregion
    }
}
