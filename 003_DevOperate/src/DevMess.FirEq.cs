using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace DevOperate
{
    /// <summary>
    /// What the FIR-based EQ preset and channel copy dialogs read of a device: the channel it works
    /// on, whether it is a web device, the channels that each take their own FIR setting, its
    /// serial number and its FIR coefficients.
    /// </summary>
    public partial class DevMess
    {
        /// <summary>
        /// The channel the FIR-based EQ works on; its number is also its Enum_Channel_Type.
        /// </summary>
        public int ChannelID { get; set; }

        /// <summary>
        /// The device's kind (MC or WEB), from its DevRelatedInfo.
        /// </summary>
        [JsonIgnore]
        public Enum_Device_Type DevType => CSysMess.GetDevRelatedInfoForGUID(DevGuid)?.DevType ?? Enum_Device_Type.MC;

        /// <summary>
        /// How many channels take the FIR setting: 1 when one setting frame serves the device,
        /// otherwise one frame goes to each of Channels.
        /// </summary>
        public int QtyCommon { get; set; } = 1;

        /// <summary>
        /// The channels (each with its ChannelID) that take their own FIR setting.
        /// </summary>
        [JsonIgnore]
        public List<DevMess> Channels { get; set; } = new List<DevMess>();

        /// <summary>
        /// The device's mode type; a channel's DevMess copies it from its device.
        /// </summary>
        public uint _devModeType;

        /// <summary>
        /// The serial number the device is listed under in AppDev.DeviceInfoList.
        /// </summary>
        [JsonIgnore]
        public string DeviceSerial => AppDev.DeviceInfoList.FirstOrDefault(d => d.Value == this).Key;

        /// <summary>
        /// The device's FIR coefficients per channel (FirData_In).
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, List<FIRDataSet>> FIRData { get => FirData_In; set => FirData_In = value; }
    }
}
