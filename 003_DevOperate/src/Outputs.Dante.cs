using Newtonsoft.Json;
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// The current device's outputs on the networked-audio (Dante) side: their names and the
    /// routes of its transmit channels.
    /// </summary>
    public static class Outputs
    {
        /// <summary>The current device's output names, by channel.</summary>
        public static Dictionary<string, string> DanteChanName => CSysMess.CurMess?.Get_Names_For_Type(Enum_Channel_Type.Out) ?? new Dictionary<string, string>();

        /// <summary>The routes of the device's networked-audio channels, by channel key.</summary>
        public static Dictionary<string, DanteMap> DanteMaps { get; } = new Dictionary<string, DanteMap>();
    }

    /// <summary>
    /// One networked-audio route: the device it comes from (instance name), its transmit channel
    /// (HPTx), the parameter it is sensed by, whether it goes through processing, and its shown name.
    /// </summary>
    public class DanteMap
    {
        public bool IsProcessing { get; set; }
        public string SensingIndex { get; set; }
        public string HPTx { get; set; }
        public string Device { get; set; }
        public string Display_Chann { get; set; }
    }

    /// <summary>A route record: "instance.OHSource key" and its transmit channel.</summary>
    public class UpStreamModel
    {
        public string Source { get; set; }
        public int Value { get; set; }
    }

    public partial class Source
    {
        /// <summary>The routes the Dante output tile records for this source.</summary>
        [JsonIgnore]
        public List<UpStreamModel> FromOutputSettingDante { get; } = new List<UpStreamModel>();
    }
}
