/*
 * Holds one device row of the device menu for binding: its device record and link state, plus
 * fields reused when the row stands for a group command. Name and IP come from DevRelated when it
 * is set, and fall back to the row's own values otherwise. DevConnect and UserWeb are worked out
 * from the current IP on each read. Properties whose setters call SetProperty raise change
 * notifications; computed ones do not, so RecordChanged raises them for the name.
 */
using DevOperate;
using Mconsole.Services;
using System.Collections.Generic;

namespace Calvonia.Modules.Models
{
    /// <summary>
    /// The device row of the console's device menu: its device record, link and home page.
    /// </summary>
    public partial class DeviceMenuModel
    {
        public DeviceMenuModel(DevRelatedInfo rel, Enum_ConnectState state, string homePageGuid, string prjGuid)
        {
            DevRelated = rel;
            HomePageGuid = homePageGuid;
            PrjInfo_Guid = prjGuid;
            // A fresh Guid per row, unrelated to DevInfo_Guid, so two rows for one device get
            // different values.
            Guid = System.Guid.NewGuid().ToString();
            // Only Online maps to Online; every other state of the device enum becomes Offline.
            ConnectState = state == Enum_ConnectState.Online ? ConnectState.Online : ConnectState.Offline;
        }

        public DevRelatedInfo DevRelated { get; set; }
        /// <summary>
        /// The device's place in group commands while it is linked.
        /// </summary>
        public DevTelatedInfo DevTelated { get; set; }
        public DevMess DevMess { get; set; }
        public HeartMess DevHeart { get; set; }
        public WirelesInformation WirelesInformation { get; set; }
        /// <summary>
        /// Looks the link up by IP on every read. It is null when there is no IP or no link under
        /// it.
        /// </summary>
        public DevConnection DevConnect => IP != null ? DevOperateRelevantMethod.Instance.ClientConnectCollection.GetValueOrDefault(IP) : null;
        public DevBaseMode DevBaseMode => DevRelated?.DevBaseMode;
        public OriginMonitorMess OriginMonitorMess { get; set; }

        public string IP
        {
            // The record's IP wins; _ip is used only while DevRelated is null or has no IP.
            get => DevRelated?.IP ?? _ip;
            // Writes both the backing field and the record, so the two stay the same.
            set { _ip = value; if (DevRelated != null) DevRelated.IP = value; RaisePropertyChanged(); }
        }
        private string _ip;

        private ConnectState _connectState = ConnectState.Offline;
        public ConnectState ConnectState
        {
            get { return _connectState; }
            set { SetProperty(ref _connectState, value); }
        }

        private bool _isSelect;
        public bool IsSelect
        {
            get { return _isSelect; }
            set { SetProperty(ref _isSelect, value); }
        }

        private bool _mute;
        public bool Mute
        {
            get { return _mute; }
            set { SetProperty(ref _mute, value); }
        }

        private string _gainValue;
        public string GainValue
        {
            get { return _gainValue; }
            set { SetProperty(ref _gainValue, value); }
        }

        public string HomePageGuid { get; set; }
        public string PrjInfo_Guid { get; set; }
        public string PrjFile { get; set; }
        public string DevInfo_Guid => DevRelated?.DevInfo_Guid;
        public string DevInfo_Name => DevRelated?.devname;
        /// <summary>
        /// Falls back to the IP when the record is missing or has no name.
        /// </summary>
        public string Text => DevInfo_Name ?? IP;

        /// <summary>
        /// The device's record changed (its name came in): the row shows its name again.
        /// </summary>
        public void RecordChanged()
        {
            RaisePropertyChanged(nameof(DevInfo_Name));
            RaisePropertyChanged(nameof(Text));
        }
        public string NavigationUrl { get; set; } = "HomeView";
        public string NetworkInterfaceId { get; set; }
        public string ConnectionTime { get; set; }
        /// <summary>
        /// The device's web page: the address the program uses for the device's web API.
        /// </summary>
        public string UserWeb => IP != null ? DeviceProxy.WebAddress(IP) : null;
        /// <summary>
        /// True only for a non-null, non-empty ListModel.
        /// </summary>
        public bool IsParent => ListModel != null && ListModel.Count > 0;
        public List<DeviceMenuModel> ListModel { get; set; }

        // One group command row: its register, range and the values it carries.
        public string ID { get; set; }
        public string Value { get; set; }
        public ModeRegisterEnum Modegroupint { get; set; }
        public string MaxValue { get; set; }
        public string MinValue { get; set; }
        public string MReadValue { get; set; }
        public string TimeServer { get; set; }
        public string OperateState { get; set; }
        public bool Pow { get; set; }
        public string Source { get; set; }
        public bool _3DPackage { get; set; }
        public bool TestModEnable { get; set; }
        public bool DataPackageEnable { get; set; }
        public bool RDataPackageEnable { get; set; }
    }
}
