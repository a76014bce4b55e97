using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one AutoMix_In_Set_Ex block. The property and its type share a name, so fields are
    /// reached as AutoMix_In_Set_Ex.AutoMix_In_Set_Ex.
    /// </summary>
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
        /// Copies the six AutoMix fields one by one; a field added to the block needs a line here
        /// too.
        /// </summary>
        public object Clone()
        {
            var member = new ProAutoMix_In_Set_Ex();
            member.AutoMix_In_Set_Ex.AutoMix_Enable = this.AutoMix_In_Set_Ex.AutoMix_Enable;
            member.AutoMix_In_Set_Ex.AutoMix_Level = this.AutoMix_In_Set_Ex.AutoMix_Level;
            member.AutoMix_In_Set_Ex.AutoMix_Hold = this.AutoMix_In_Set_Ex.AutoMix_Hold;
            member.AutoMix_In_Set_Ex.AutoMix_Decay = this.AutoMix_In_Set_Ex.AutoMix_Decay;
            member.AutoMix_In_Set_Ex.AutoMix_Mute = this.AutoMix_In_Set_Ex.AutoMix_Mute;
            member.AutoMix_In_Set_Ex.AutoMix_Lock = this.AutoMix_In_Set_Ex.AutoMix_Lock;
            return member;
        }

        public AutoMix_In_Set_Ex AudioData()
        {
            return AutoMix_In_Set_Ex;
        }
    }
}
