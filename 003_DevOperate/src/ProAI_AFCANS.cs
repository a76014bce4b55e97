/*
 * Holds one AI_AFCANS block behind a property that raises a change notification when set. Clone
 * gives the copy its own block, and AudioData returns the current block to IAudioData callers.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    public class ProAI_AFCANS : ProBase, ICloneable, IAudioData<AI_AFCANS>
    {
        private AI_AFCANS _ai_AFCANS = null;
        [ByteData((byte)3)]
        public AI_AFCANS AI_AFCANS
        {
            get { return _ai_AFCANS; }
            set { _ai_AFCANS = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProAI_AFCANS)MemberwiseClone();
            // MemberwiseClone alone would leave both objects pointing at one block. If the block
            // is null, ?. makes the copy's block null too.
            member._ai_AFCANS = (AI_AFCANS)this._ai_AFCANS?.Clone();
            return member;
        }
        public AI_AFCANS AudioData()
        {
            return AI_AFCANS;
        }
    }
}
