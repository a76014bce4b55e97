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
        /// The block is cloned too, so the copy's fields change apart from this one.
        /// </summary>
        public object Clone()
        {
            var member = (ProFloatVal)MemberwiseClone();
            member._floatVal = (FloatVal)this._floatVal?.Clone();
            return member;
        }

        public FloatVal AudioData() { return FloatVal; }
    }
}
