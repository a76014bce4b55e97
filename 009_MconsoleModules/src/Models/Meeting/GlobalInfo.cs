using Mconsole.Commom;
using System.Collections.Generic;
using static Calvonia.Modules.Models.Meeting.MeetingDataBase;

namespace Mconsole.Modules.Models.Meeting
{
    /// <summary>The device a host stands for.</summary>
    public class HostDevice
    {
        public string Guid { get; set; }
    }

    /// <summary>A display shown by a host.</summary>
    public class Display
    {
        public string Guid { get; set; }
    }

    /// <summary>A host of the meeting: its device, display pairing, group ("0": none) and displays.</summary>
    public class Host
    {
        public HostDevice Device { get; set; } = new HostDevice();
        public PairMode PairMode { get; set; }
        public string GroupNo { get; set; } = "0";
        public List<Display> DisplayList { get; set; } = new List<Display>();
    }

    /// <summary>The USB slot bound to a meeting.</summary>
    public class ForceUsbInfo
    {
        public string meeting { get; set; }
        public string usb_bundle { get; set; }
    }

    /// <summary>The meeting under way: its id, hosts and the hosts' force code.</summary>
    public class MeetingInfo
    {
        public string MeetingID { get; set; }
        public List<Host> HostList { get; } = new List<Host>();
        public string HostCodeForceStr { get; set; }
    }

    /// <summary>The meeting data the meeting views share.</summary>
    public class GlobalInfo
    {
        public static GlobalInfo Instance { get; } = new GlobalInfo();

        public MeetingInfo Meeting { get; } = new MeetingInfo();

        public List<ForceUsbInfo> ForceUsbInfoList { get; } = new List<ForceUsbInfo>();

        /// <summary>Each host's group as last relayed: its list index, or "invalid" when none.</summary>
        public Dictionary<string, string> RelayedGroups { get; } = new Dictionary<string, string>();

        /// <summary>Relays the host's group to the meeting views.</summary>
        public void RelayDeviceGrouping(string guid, string group, string name)
        {
            RelayedGroups[guid] = group;
            GlobalEvents.MeetingDataChange(guid);
        }

        /// <summary>
        /// Relays a group chosen in the management view by its index in the view's groups (99, or
        /// -1 when the choice is not among them: none) for the host guid.
        /// </summary>
        public void RelayDeviceManageGrouping(int index, List<string> groups, string guid = null)
        {
            RelayDeviceGrouping(guid ?? string.Empty, index < 0 || index == 99 ? "invalid" : index.ToString(), null);
        }
    }

    /// <summary>Names of the dialog windows dialogs are shown in.</summary>
    public static class WindowNames
    {
        public const string MainWindow = nameof(MainWindow);
    }
}
