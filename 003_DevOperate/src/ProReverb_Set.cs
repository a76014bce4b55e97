/*
 * Wraps a Reverb_Set payload, tagged ByteData(3), for ProBase. Clone deep-copies the payload, and
 * AudioData returns the field after the inherited setData has worked on it by ref.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProReverb_Set : ProBase, ICloneable, IAudioData<Reverb_Set>
    {
        Reverb_Set rs;
        [ByteData(3)]
        public Reverb_Set Reverb_Set
        {
            get => rs;
            set => rs = value;
        }

        public object Clone()
        {
            ProReverb_Set pre = this.MemberwiseClone() as ProReverb_Set;
            // Gives the copy its own Reverb_Set; throws while rs is null.
            pre.Reverb_Set = this.rs.Clone() as Reverb_Set;
            return pre;
        }

        public Reverb_Set AudioData()
        {
            var isError =  this.setData(ref rs);
            return rs;
        }
    }
}
