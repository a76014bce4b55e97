using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DevOperate
{
    /// <summary>
    /// Link state of a device in the console's device menu.
    /// </summary>
    public enum Enum_DEVSTATE
    {
        Search,
        Connect,
        Running,
        Error
    }

    public enum Enum_DataState
    {
        Success,
        Fail,
        PacketHeaderNotFetched
    }

    public enum SocketState
    {
        Closed,
        Open
    }

    public enum ProductionType
    {
        Ordinary,
        Develop
    }

    /// <summary>
    /// Kind of product a device reports itself as.
    /// </summary>
    public class DevNetType
    {
        public ProductionType ProductionType { get; set; }
    }

    /// <summary>
    /// A device's register blocks by address and the parameter registers read on connect.
    /// </summary>
    public class DevBaseMode
    {
        public ConcurrentDictionary<string, DevPartModel> DevPartModel { get; set; } = new ConcurrentDictionary<string, DevPartModel>();
        public Dictionary<ushort, string> ParmValue { get; set; } = new Dictionary<ushort, string>();
    }

    /// <summary>
    /// What the device menu keeps of a device beside its definition.
    /// </summary>
    public partial class DevRelatedInfo
    {
        public Enum_DEVSTATE State { get; set; } = Enum_DEVSTATE.Search;
        public Enum_DEVSTATE DevState => State;
        public string Ip => ip;
        public string IP { get => ip; set => ip = value; }
        public string MAC => netDev?.MAC;
        public string ModelGuid => guid;
        public string DevInfo_Guid => guid;
        public string GainValue { get; set; }
        public Gain MainGain { get; } = new Gain();
        public DevBaseMode DevBaseMode { get; set; } = new DevBaseMode();
        public DevNetType NetType { get; set; } = new DevNetType();
    }

    public partial class DevMess
    {
        public DevMess()
        {
        }

        /// <summary>
        /// A message object whose start-up reply is handed to startUp.
        /// </summary>
        public DevMess(Action<DevMess> startUp)
        {
            StartUp = startUp;
        }

        public Action<DevMess> StartUp { get; }
        public Enum_DEVSTATE DevState { get; set; } = Enum_DEVSTATE.Search;
        public ConcurrentDictionary<string, DevPartModel> DevPartModel { get; set; }
        public string HomePageGuid { get; set; }
        public string SoftwareCustomerId { get; set; }

        /// <summary>
        /// Drops the message's link state before a new one replaces it.
        /// </summary>
        public Task Release()
        {
            DevState = Enum_DEVSTATE.Search;
            DevPartModel = null;
            return Task.CompletedTask;
        }
    }
}
