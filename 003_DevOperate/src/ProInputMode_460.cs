/*
 * Wraps one InputMode_460 as the block's ByteData(3) field. Clone gives the copy its own
 * InputMode_460, while AudioData hands out the instance the property holds.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 输入模式参数
    /// </summary>
    public class ProInputMode_460 : ProBase, ICloneable, IAudioData<InputMode_460>
    {
        private InputMode_460 _inputMode_460 = new InputMode_460();

        [ByteData(3)]
        public InputMode_460 InputMode_460
        {
            get => _inputMode_460;
            set => SetProperty(ref _inputMode_460, value);
        }

        public object Clone()
        {
            var member = (ProInputMode_460)MemberwiseClone();
            // Null-conditional: if the payload was set to null, the copy's field is null too.
            member._inputMode_460 = (InputMode_460)_inputMode_460?.Clone();
            return member;
        }

        public InputMode_460 AudioData()
        {
            return InputMode_460;
        }
    }
}
