/*
 * Holds one Gain_Limit block, marked with ByteData and PresetData attributes, behind a notifying
 * property. Clone gives the copy its own block, and AudioData returns it through IAudioData.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    public class ProGainLimit : ProBase, ICloneable, IAudioData<Gain_Limit>
    {
        private Gain_Limit _limit = null;
        [ByteData((byte)3)]
        [PresetData("GAINLIMIT")]
        public Gain_Limit Limit
        {
            get { return _limit; }
            set { _limit = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProGainLimit)MemberwiseClone();
            // Writing the field directly skips OnPropertyChanged on the copy. If the source block
            // is null, ?. makes the copy's block null too.
            member._limit = (Gain_Limit)this._limit?.Clone();
            return member;
        }

        public Gain_Limit AudioData()
        {
            return Limit;
        }
    }
}
