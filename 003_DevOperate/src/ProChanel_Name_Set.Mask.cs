using Newtonsoft.Json;

namespace DevOperate
{
    public partial class ProChanel_Name_Set
    {
        /// <summary>Position, shown name and mute ("On"/"Off") of the channel in the mask panel's name lists.</summary>
        [JsonIgnore] public int Key { get; set; }
        [JsonIgnore] public string Name { get; set; }
        [JsonIgnore] public string Mute { get; set; }
    }
}
