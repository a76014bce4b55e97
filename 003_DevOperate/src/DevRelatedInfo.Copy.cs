using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevOperate
{
    /// <summary>
    /// What the channel copy dialog reads of a device: its number, name, data and channels.
    /// </summary>
    public partial class DevRelatedInfo : ICloneable
    {
        /// <summary>The device's number; its channels carry it as their DevCode.</summary>
        [JsonIgnore]
        public int DeviceId => devNetID;

        [JsonIgnore]
        public string DeviceName => devname;

        /// <summary>The device's data (its DevMess).</summary>
        [JsonIgnore]
        public DevMess DeviceObject => CSysMess.GetMessForGUID(guid);

        /// <summary>
        /// The device's channels: one per channel type and number of its enabled module rows, in
        /// row order, numbered from 1; each is of the device's kind.
        /// </summary>
        [JsonIgnore]
        public List<DevChannel> Channels
        {
            get
            {
                Enum_Channel_Type kind = DevChannel.KindOf(devname);
                return ModuleRows.Where(m => m.enable != "0")
                    .Select(m => (m.channeltype, m.channel)).Distinct()
                    .Select((c, i) => new DevChannel { Id = i + 1, Name = c.channeltype + c.channel, ChannelTypeName = c.channeltype, Channel = c.channel, DevCode = DeviceId, ChannelType = kind })
                    .ToList();
            }
        }

        /// <summary>The device's module rows: its own, else those of its product (CSysMess.ModuleMap).</summary>
        [JsonIgnore]
        public List<ModIndexModel> ModuleRows => dtmod ?? (CSysMess.ModuleMap.TryGetValue(proid, out List<ModIndexModel> rows) ? rows : new List<ModIndexModel>());

        public object Clone() => MemberwiseClone();
    }

    /// <summary>
    /// One channel of a device, as the channel copy dialog lists it.
    /// </summary>
    public class DevChannel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>The channel type of the device's module rows ("Input", "Output", ...).</summary>
        public string ChannelTypeName { get; set; }
        /// <summary>The channel number of the device's module rows.</summary>
        public string Channel { get; set; }
        public int DevCode { get; set; }
        public Enum_Channel_Type ChannelType { get; set; }

        /// <summary>
        /// The device kind its name tells: "1661" DI, "1651" LD, otherwise a network IV device.
        /// </summary>
        public static Enum_Channel_Type KindOf(string deviceName)
        {
            if (deviceName?.Contains("1661") == true) return Enum_Channel_Type.DI;
            if (deviceName?.Contains("1651") == true) return Enum_Channel_Type.LD;
            return Enum_Channel_Type.NETWORK_IV;
        }
    }
}
