using Newtonsoft.Json;

namespace DevOperate
{
    /// <summary>
    /// The channel name dialog's view of the block: the name is the block's wire name, the index
    /// its module index; the other members ride along with the dialog's rows.
    /// </summary>
    public partial class ProChanel_Name_Set
    {
        [JsonIgnore]
        public string channel_name
        {
            get => Chanel_Name_Set.NameText;
            set => Chanel_Name_Set.SetDevName(value ?? "");
        }

        [JsonIgnore]
        public byte chanel_Idx
        {
            get => (byte)(DevModule?.Index ?? 0);
            set => DevModule = new DevModule { Index = value, ModuleName = DevModule?.ModuleName };
        }

        [JsonIgnore] public Enum_Channel_Type chanel_type { get; set; }
        [JsonIgnore] public string processing_channel { get; set; }
        [JsonIgnore] public string reserve_channel_name1 { get; set; }
        [JsonIgnore] public string reserve_channel_name2 { get; set; }
        [JsonIgnore] public byte NameMax { get; set; }
        [JsonIgnore] public byte Mic_Type { get; set; }
        [JsonIgnore] public byte mic_sensitivity { get; set; }
    }
}
