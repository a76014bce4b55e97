using Newtonsoft.Json;

namespace DevOperate
{
    public partial class ProMixer
    {
        /// <summary>Channel, mute and visibility of the mixer's line as the matrix lines screen draws it.</summary>
        [JsonIgnore] public string Channel { get; set; }
        [JsonIgnore] public bool Mute { get; set; }
        [JsonIgnore] public bool IsVisible { get; set; }
    }
}
