using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps one AutoMix_Out_Set block, exposed as Mixer.
    /// </summary>
    public class ProAutoMix_Out_Set : ProBase, ICloneable , IAudioData<AutoMix_Out_Set>
    {
        private AutoMix_Out_Set _mixer = null;
        [ByteData((byte)3)]
        public AutoMix_Out_Set Mixer
        {
            get { return _mixer; }
            // Replacing the block raises a change notification; edits to its fields do not.
            set { _mixer = value; OnPropertyChanged(); }
        }
        
        public object Clone()
        {
            var result = new ProAutoMix_Out_Set()
            {
                Mixer = this.Mixer
            };
            result.Mixer.AutoMix_Level = this.Mixer.AutoMix_Level;
            result.Mixer.AutoMix_Hold_time = this.Mixer.AutoMix_Hold_time;
            return result;
        }

        /// <summary>
        /// Returns the held block itself rather than a copy.
        /// </summary>
        public AutoMix_Out_Set AudioData()
        {
            return Mixer; 
        }
    }
}
