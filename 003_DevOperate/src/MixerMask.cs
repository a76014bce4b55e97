/*
 * Cloneable model pairing a block index with a byte-array enable mask. Clone is a shallow
 * MemberwiseClone, so the copy shares the same Mark array instance.
 */
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    /// <summary>
    /// 混音直写模式使能
    /// </summary>
    public class MixerMask : DevOperat.ProBaseModel, ICloneable
    {
        /// <summary>
        /// 所属协议块的序号
        /// </summary>
        public int Index { get; set; }

        private byte[] _mark;
        /// <summary>
        /// 使能
        /// </summary>
        [ByteData( 1 )]
        public byte[] Mark
        {
            get => _mark;
            set => SetProperty( ref _mark , value );
        }

        public object Clone() => MemberwiseClone();
    }
}
