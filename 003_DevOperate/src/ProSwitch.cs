/*
 * Wraps one Switch as the block's ByteData(3) field. Cloning the block also clones the payload,
 * and AudioData returns the live instance.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 开关参数
    /// </summary>
    public class ProSwitch : ProBase, ICloneable, IAudioData<Switch>
    {
        private Switch _switch = new Switch();

        [ByteData(3)]
        public Switch Switch
        {
            get => _switch;
            set => SetProperty(ref _switch, value);
        }

        public object Clone()
        {
            var member = (ProSwitch)MemberwiseClone();
            // A null Switch stays null in the copy.
            member._switch = (Switch)_switch?.Clone();
            return member;
        }

        public Switch AudioData()
        {
            return Switch;
        }
    }
}
