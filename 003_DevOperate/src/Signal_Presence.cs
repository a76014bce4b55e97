using System;
using AppHelper.Attributes;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace DevOperate
{
    /// <summary>
    /// 有信号传输能力
    /// </summary>
   
    public class Signal_Presence : ICloneable
    {

        /// <summary>
        /// Presence  有信号时是否传输
        /// </summary>
        [ByteData(1)]
        public uint Presence { get; set; }

        /// <summary>
        /// Limited   是否限制布防
        /// </summary>
        [ByteData(2)]
        public uint Limited { get; set; }

        /// <summary>
        /// Both fields are value types, so editing the copy never changes the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

    }
}
