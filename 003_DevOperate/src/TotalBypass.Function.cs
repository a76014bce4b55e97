using Newtonsoft.Json;

namespace DevOperate
{
    public partial class TotalBypass
    {
        private ChannelFunction _curFunction;

        /// <summary>The channel function the all-channel switches are being set for.</summary>
        [JsonIgnore]
        public ChannelFunction CurFunction
        {
            get { return _curFunction; }
            set { SetProperty(ref _curFunction, value); }
        }
    }
}
