/*
 * Wraps one Source as the block's ByteData(3) field. Clone copies the block and its Source, and
 * AudioData returns the instance the property holds.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 信号源选择参数
    /// </summary>
    public class ProSource : ProBase, ICloneable, IAudioData<Source>
    {
        private Source _source = new Source();

        [ByteData(3)]
        public Source Source
        {
            get => _source;
            set => SetProperty(ref _source, value);
        }

        public object Clone()
        {
            var member = (ProSource)MemberwiseClone();
            // Null-conditional, so a null Source copies as null.
            member._source = (Source)_source?.Clone();
            return member;
        }

        public Source AudioData()
        {
            return Source;
        }
    }
}
