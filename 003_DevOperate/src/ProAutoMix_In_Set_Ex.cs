/*
 * Holds one AutoMix_In_Set_Ex block behind a same-named property that raises a change notification
 * on set. Clone gives the copy its own block, and AudioData returns the block to IAudioData
 * callers.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    public class ProAutoMix_In_Set_Ex : ProBase, ICloneable, IAudioData<AutoMix_In_Set_Ex>
    {
        private AutoMix_In_Set_Ex _ex = null;
        [ByteData((byte)3)]
        public AutoMix_In_Set_Ex AutoMix_In_Set_Ex
        {
            get { return _ex; }
            set { _ex = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProAutoMix_In_Set_Ex)MemberwiseClone();
            // The field is assigned directly, not through the setter, so cloning raises no change
            // notification. A null block stays null.
            member._ex = (AutoMix_In_Set_Ex)this._ex?.Clone();
            return member;
        }

        public AutoMix_In_Set_Ex AudioData()
        {
            return AutoMix_In_Set_Ex;
        }
    }
}
