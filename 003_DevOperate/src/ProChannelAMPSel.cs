/*
 * Wraps one ChannelAMPSel as the block's ByteData(3) field. Clone copies the block and gives the
 * copy its own ChannelAMPSel; AudioData returns the held one.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 通道功放选择参数
    /// </summary>
    public class ProChannelAMPSel : ProBase, ICloneable, IAudioData<ChannelAMPSel>
    {
        private ChannelAMPSel _channelAMPSel = new ChannelAMPSel();

        [ByteData(3)]
        public ChannelAMPSel ChannelAMPSel
        {
            get => _channelAMPSel;
            set => SetProperty(ref _channelAMPSel, value);
        }

        public object Clone()
        {
            var member = (ProChannelAMPSel)MemberwiseClone();
            // Null-conditional, so a block whose payload was set to null copies as null.
            member._channelAMPSel = (ChannelAMPSel)_channelAMPSel?.Clone();
            return member;
        }

        public ChannelAMPSel AudioData()
        {
            return ChannelAMPSel;
        }
    }
}
