/*
 * Carries an on/off byte, a level byte and two further bytes at ByteData positions 1 to 4, plus a
 * TypeList that has no ByteData tag.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace DevOperate
{
    [Serializable]
    public class AI_AFCANS : BindableBase, ICloneable
    {
        private byte _onoff;
        [ByteData(1)]
        public byte OnOff
        {
            get { return _onoff; }
            set
            {
                _onoff = value;
            }
        }
        private byte _level;
        [ByteData(2)]
        public byte Level
        {
            get { return _level; }
            set
            {
                _level = value;
            }
        }
        [ByteData(3)]
        public byte Unused2 { get; set; }

        [ByteData(4)]
        public byte Unused3 { get; set; }

        public List<byte> TypeList { get; set; }

        public object Clone()
        {
            // Shallow copy: the clone and the original share one TypeList instance, so changing
            // its items affects both.
            AI_AFCANS o = this.MemberwiseClone() as AI_AFCANS;
            return o;
        }
    }

}
