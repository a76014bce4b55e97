/*
 * Wraps one Select as the block's ByteData(3) field. Clone gives the copy its own Select, and
 * AudioData returns the held instance.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 选择参数
    /// </summary>
    public class ProSelect : ProBase, ICloneable, IAudioData<Select>
    {
        private Select _select = new Select();

        [ByteData(3)]
        public Select Select
        {
            get => _select;
            set => SetProperty(ref _select, value);
        }

        public object Clone()
        {
            var member = (ProSelect)MemberwiseClone();
            // With a null Select, the copy's field is null too.
            member._select = (Select)_select?.Clone();
            return member;
        }

        public Select AudioData()
        {
            return Select;
        }
    }
}
