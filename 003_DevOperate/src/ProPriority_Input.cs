/*
 * Defines two ProBase wrappers with the same shape, one for Priority_Input and one for
 * Priority_Input_Param. Each tags its payload ByteData(3), deep-copies the payload in Clone, and
 * returns it from AudioData after the inherited setData has worked on it by ref. Only the first
 * also carries a PresetData tag.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;


namespace DevOperate
{
    public class ProPriority_Input : ProBase, ICloneable, IAudioData<Priority_Input>
    {
        Priority_Input pi;
        [ByteData(3)]
        [PresetData("IDXSEL")]
        public Priority_Input Priority_Input
        {
            get => pi;
            set => pi = value;
        }

        public object Clone()
        {
            ProPriority_Input pre = this.MemberwiseClone() as ProPriority_Input;
            // Replaces the payload reference shared by MemberwiseClone with a copy; throws while
            // pi is null.
            pre.Priority_Input = this.pi.Clone() as Priority_Input;
            return pre;
        }

        public Priority_Input AudioData()
        {
            var isError = this.setData(ref pi);
            return pi;
        }
    }


    public class ProPriority_Input_Param : ProBase, ICloneable, IAudioData<Priority_Input_Param>
    {
        Priority_Input_Param pi;
        [ByteData(3)]
        public Priority_Input_Param Priority_Input
        {
            get => pi;
            set => pi = value;
        }

        public object Clone()
        {
            ProPriority_Input_Param pre = this.MemberwiseClone() as ProPriority_Input_Param;
            // Same deep copy of the payload as above; throws while pi is null.
            pre.Priority_Input = this.pi.Clone() as Priority_Input_Param;
            return pre;
        }

        public Priority_Input_Param AudioData()
        {
            var isError = this.setData(ref pi);
            return pi;
        }
    }

}
