/*
 * Holds one AutoMix_Out_Set block, exposed as Mixer, behind a property that raises a change
 * notification on set. Clone gives the copy its own block, and AudioData returns it through
 * IAudioData.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    public class ProAutoMix_Out_Set : ProBase, ICloneable , IAudioData<AutoMix_Out_Set>
    {
        private AutoMix_Out_Set _mixer = null;
        [ByteData((byte)3)]
        public AutoMix_Out_Set Mixer
        {
            get { return _mixer; }
            set { _mixer = value; OnPropertyChanged(); }
        }
        
        /// <summary>
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProAutoMix_Out_Set)MemberwiseClone();
            // Writing the field directly skips OnPropertyChanged on the copy. If the source block
            // is null, ?. makes the copy's block null too.
            member._mixer = (AutoMix_Out_Set)this._mixer?.Clone();
            return member;
        }

        public AutoMix_Out_Set AudioData()
        {
            return Mixer; 
        }
    }
}
