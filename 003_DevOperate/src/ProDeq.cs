/*
 * Holds one Deq block, marked for byte and preset handling by attributes. Clone builds a new block
 * field by field, and AudioData hands the current block to IAudioData callers.
 */
using AppHelper.Attributes;
using DevOperate.Interfaces;
using System;

namespace DevOperate
{
    public class ProDeq : ProBase, ICloneable, IAudioData<Deq>
    {
        private Deq _deq = null;

        [ByteData((byte)3)]
        [PresetData("DEQ")]
        public Deq Deq
        {
            get { return _deq; }
            set { _deq = value; OnPropertyChanged(); }
        }

        public object Clone()
        {
            // The object initializer sets the backing field directly, so the new ProDeq raises no
            // change notification while it is built.
            var member = new ProDeq { _deq = new Deq() };
            // Each of the ten listed Deq fields is assigned from this.Deq, which must be non-null.
            // Any Deq member not listed keeps whatever new Deq() gave it.
            member.Deq.Deq_Para = this.Deq.Deq_Para;
            member.Deq.Deq_Index = this.Deq.Deq_Index;
            member.Deq.Deq_Fs = this.Deq.Deq_Fs;
            member.Deq.Deq_Ff = this.Deq.Deq_Ff;
            member.Deq.Deq_Bw = this.Deq.Deq_Bw;
            member.Deq.Deq_Gain = this.Deq.Deq_Gain;
            member.Deq.Deq_Q = this.Deq.Deq_Q;
            member.Deq.Deq_Filter = this.Deq.Deq_Filter;
            member.Deq.Deq_Slope = this.Deq.Deq_Slope;
            member.Deq.Deq_Eq = this.Deq.Deq_Eq;
            return member;
        }

        public Deq AudioData()
        {
            return Deq;
        }
    }
}
