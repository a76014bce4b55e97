/*
 * Wraps one FeedBackLevel as the block's ByteData(3) field. Clone makes the copy independent by
 * cloning the payload too, and AudioData returns the held object.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 反馈抑制等级参数
    /// </summary>
    public class ProFeedBackLevel : ProBase, ICloneable, IAudioData<FeedBackLevel>
    {
        private FeedBackLevel _feedBackLevel = new FeedBackLevel();

        [ByteData(3)]
        public FeedBackLevel FeedBackLevel
        {
            get => _feedBackLevel;
            set => SetProperty(ref _feedBackLevel, value);
        }

        public object Clone()
        {
            var member = (ProFeedBackLevel)MemberwiseClone();
            // Skips the payload clone when the field is null.
            member._feedBackLevel = (FeedBackLevel)_feedBackLevel?.Clone();
            return member;
        }

        public FeedBackLevel AudioData()
        {
            return FeedBackLevel;
        }
    }
}
