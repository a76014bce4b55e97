using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    /// <summary>
    /// Wraps a single FloatVal block, which holds one Float_Val field.
    /// </summary>
    public class ProFloatVal : ProBase, ICloneable, IAudioData<FloatVal>
    {
        private FloatVal _floatVal = null;

        [ByteData((byte)3)]
        public FloatVal FloatVal
        {
            get { return _floatVal; }
            set { _floatVal = value; OnPropertyChanged(); }
        }
        
        /// <summary>
        /// Copies only Float_Val. The setter is not used, so no notification fires.
        /// </summary>
        public object Clone()
        {
            var member = new ProFloatVal();
            member.FloatVal.Float_Val = this.FloatVal.Float_Val;
            return member;
        }

        public FloatVal AudioData() { return FloatVal; }
    }
}
