/*
 * Wraps a one-byte active flag as a protocol block, handing it out through AudioData and copying
 * it deeply in Clone.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 激活标志
    /// </summary>
    public class ProActiveFlag : ProBase, ICloneable, IAudioData<Uint8Val>
    {
        private Uint8Val _activeFlag = new Uint8Val();

        [ByteData(3)]
        public Uint8Val ActiveFlag
        {
            get => _activeFlag;
            set => SetProperty(ref _activeFlag, value);
        }

        public object Clone()
        {
            var member = (ProActiveFlag)MemberwiseClone();
            // MemberwiseClone leaves both objects sharing one flag, so the flag is cloned too; a
            // null flag stays null.
            member._activeFlag = (Uint8Val)_activeFlag?.Clone();
            return member;
        }

        public Uint8Val AudioData()
        {
            return ActiveFlag;
        }
    }
}
