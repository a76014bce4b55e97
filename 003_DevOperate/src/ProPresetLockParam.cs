/*
 * Wraps a PresetLockParam payload for ProBase alongside two byte-field classes. ProPresetLockParam
 * exposes the payload's RFPresetLock and RFLockPassword members through two getters, deep-copies
 * the payload in Clone, and returns it from AudioData after setData has worked on it by ref.
 * ProPresetLock carries four numbered bytes followed by a char-array password; ProLockPassword
 * carries the same four bytes with no password.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;


namespace DevOperate
{
    public partial class ProPresetLockParam : ProBase,ICloneable, IAudioData<PresetLockParam>
    {
        private PresetLockParam _presetLockParam;
        [ByteData(3)]
        public PresetLockParam PresetLockParam
        {
            get => _presetLockParam;
            set => _presetLockParam = value;
        }
        /// <summary>
        /// Returns the lock read from the payload, and throws NullReferenceException while the
        /// payload is null.
        /// </summary>
        public ProPresetLock getPresetLock()
        {
            return _presetLockParam.RFPresetLock;
        }
        /// <summary>
        /// Same as getPresetLock, but returns the RFLockPassword member; it also throws
        /// NullReferenceException while the payload is null.
        /// </summary>
        public ProLockPassword getLockPassword()
        {
            return _presetLockParam.RFLockPassword;
        }

        public object Clone()
        {
            var obj=this.MemberwiseClone() as ProPresetLockParam;
            // Gives the copy its own payload instead of the reference MemberwiseClone shared;
            // throws while the payload is null.
            obj.PresetLockParam = this._presetLockParam.Clone() as PresetLockParam;
            return obj;
        }

        public PresetLockParam AudioData()
        {
            var isError = this.setData(ref _presetLockParam);
            return _presetLockParam;
        }
    }

    /// <summary>
    /// Four single-byte fields tagged ByteData 1 to 4, then the password chars at 5, numbered in
    /// declaration order.
    /// </summary>
    public class ProPresetLock : ICloneable
    {
        private byte _lockPresetNo;
        [ByteData(1)]
        public byte LockPresetNo
        {
            get => _lockPresetNo;
            set => _lockPresetNo = value;
        }

        private byte _lockObject;
        [ByteData(2)]
        public byte LockObject
        {
            get => _lockObject;
            set => _lockObject = value;
        }

        private byte _unlockErrLevel;
        [ByteData(3)]
        public byte UnlockErrLevel
        {
            get => _unlockErrLevel;
            set => _unlockErrLevel = value;
        }

        private byte _reserved;
        [ByteData(4)]
        public byte Reserved
        {
            get => _reserved;
            set => _reserved = value;
        }

        private char[] _lockPassWord;
        [ByteData(5)]
        public char[] LockPassword
        {
            get => _lockPassWord;
            set => _lockPassWord = value;
        }

        /// <summary>
        /// Builds a new string from every char in LockPassword, trailing '\0' chars included, so
        /// {'1','2','\0','\0'} gives a four-char string rather than "12". The string is rebuilt on
        /// every read.
        /// </summary>
        public string PasswordText
        {
            get
            {
                var text = new string(LockPassword);
                return text;
            }
        }

        public object Clone()
        {
            ProPresetLock pre = this.MemberwiseClone() as ProPresetLock;
            // Copies the password array so the clone and the original don't share chars; the four
            // bytes were already copied by value. Throws while LockPassword is null.
            pre.LockPassword = this._lockPassWord.Clone() as char[];
            return pre;
        }
    }


    public class ProLockPassword : ICloneable
    {
        [ByteData(1)]
        public byte LockPresetNo { get; set; }

        [ByteData(2)]
        public byte LockObject { get; set; }

        [ByteData(3)]
        public byte UnlockErrLevel { get; set; }

        [ByteData(4)]
        public byte Reserved { get; set; }

        public object Clone()
        {
            // A shallow copy is enough because every field is a byte and is copied by value.
            return this.MemberwiseClone();
        }
    }
}
