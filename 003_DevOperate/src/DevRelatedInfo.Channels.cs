using Newtonsoft.Json;

namespace DevOperate
{
    public partial class DevRelatedInfo
    {
        /// <summary>The device's input channel count (inputnum).</summary>
        [JsonIgnore]
        public int InChannelNum => inputnum;
    }
}
