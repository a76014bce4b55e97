/*
 * Holds reference values for offset calculation and looks them up in a shared dictionary by a text
 * key. The key is built from the header's ProductID, the channel type and the offset type.
 */
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// 通道偏移计算用的参考数据(DevMess.GetChannelOffset)
    /// </summary>
    public class ChannelActionLogModel
    {
        public float InputRangeData { get; set; }

        public float SoundRangeDataMax { get; set; }

        public float SampleRateData { get; set; }

        public float OutSampleRateData { get; set; }

        public float VoltageData { get; set; }
    }

    /// <summary>
    /// 通道偏移的参考数据表：键为 "设备ID_通道类型_偏移类型"，采样率类另加 "_采样率"；查无为 null
    /// </summary>
    public static class Formula
    {
        /// <summary>
        /// A plain Dictionary with no locking, so it must be filled before lookups run on other
        /// threads.
        /// </summary>
        public static Dictionary<string, ChannelActionLogModel> References { get; } = new Dictionary<string, ChannelActionLogModel>();

        public static ChannelActionLogModel GetSampleRateObj(BaseMode mode, Enum_Channel_Type channelType, object sampleRate)
        {
            // For example, ProductID 17 and sample rate 48000 give "17_<channel
            // type>_SampRate_48000".
            return Find($"{Key(mode, channelType, Enum_ChannelOffsetType.SampRate)}_{sampleRate}");
        }

        public static ChannelActionLogModel GetOutSampleRateObj(BaseMode mode, Enum_Channel_Type channelType, object outSampleRate)
        {
            return Find($"{Key(mode, channelType, Enum_ChannelOffsetType.OutSampRate)}_{outSampleRate}");
        }

        public static ChannelActionLogModel GetChannelActionLogObj(BaseMode mode, Enum_Channel_Type channelType, Enum_ChannelOffsetType offsetType)
        {
            return Find(Key(mode, channelType, offsetType));
        }

        private static string Key(BaseMode mode, Enum_Channel_Type channelType, Enum_ChannelOffsetType offsetType)
        {
            // Enums print by member name; a null mode leaves the ProductID part empty, so the key
            // then starts with "_".
            return $"{mode?.ProductID}_{channelType}_{offsetType}";
        }

        private static ChannelActionLogModel Find(string key)
        {
            return References.TryGetValue(key, out ChannelActionLogModel model) ? model : null;
        }
    }
}
