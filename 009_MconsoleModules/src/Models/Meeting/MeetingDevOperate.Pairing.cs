using DevOperate;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.Models.Meeting
{
    /// <summary>A link the pairing can go over: the device code it reaches and its kind of link.</summary>
    public class McuLinkParam
    {
        public ushort MacCode { get; set; }
        public PeltaNix.Model.ConnType SignalType { get; set; }
    }

    /// <summary>One microphone's answer to a pairing request; 0 is accepted.</summary>
    public class PairAnswer
    {
        public int result { get; set; }
    }

    /// <summary>
    /// One device's pairing state: status 0 has left pairing (paired), 1 is pairing, 2 is in static
    /// pairing; the interference and BLE frequencies it reports, when any.
    /// </summary>
    public class PairState
    {
        public int status { get; set; }
        public byte[] interfereFreq { get; set; }
        public byte[] bleFreq { get; set; }
    }

    /// <summary>
    /// Wireless microphone pairing over the host's link (the current device).
    /// </summary>
    public partial class MeetingDevOperate
    {
        private static bool HostLinked => CSysMess.CurDevRel?.Ip != null && DevOperateRelevantMethod.Instance?.ClientConnectCollection.ContainsKey(CSysMess.CurDevRel.Ip) == true;

        /// <summary>The host link as the central controller's parameter; none while the host is not linked.</summary>
        public List<McuLinkParam> _paramsList => HostLinked
            ? new List<McuLinkParam> { new McuLinkParam { MacCode = devcode.Center_Ctrl, SignalType = PeltaNix.Model.ConnType.TCP } }
            : new List<McuLinkParam>();

        /// <summary>Item1: the host's link is open.</summary>
        public Tuple<bool> SyncToMcuPairLink() => Tuple.Create(HostLinked);

        /// <summary>
        /// Puts the host into pairing (WirelessMicPair, act 0) for the microphone; Item1 is whether
        /// the request was queued, Item2 the answers (none come back on this link).
        /// </summary>
        public Tuple<bool, List<PairAnswer>> PairingWirelessMic(devcode code)
        {
            WirelessMicPair pair = new WirelessMicPair { Act = 0, Unused = new byte[3] };
            bool sent = DevOperateRelevantMethod.Instance?.SendBlock(CSysMess.CurDevRel, pair, CFunIndex.FUN_WIRELESS_MIC_PAIR_SET) == true;
            return Tuple.Create(sent, new List<PairAnswer>());
        }

        /// <summary>
        /// The pairing state the host last reported (DevMess.PairMode); Item1 is false while it has
        /// reported none.
        /// </summary>
        public Tuple<bool, List<PairState>> QueryWireMicPairing(devcode code)
        {
            List<PairState> states = (CSysMess.CurMess?.PairMode?.Values ?? Enumerable.Empty<PairMode>())
                .Select(mode => new PairState { status = mode.Pair_Mode == 0 ? 0 : mode.Pair_Mode == 1 ? 1 : 2 }).ToList();
            return Tuple.Create(HostLinked && states.Count > 0, states);
        }
    }
}
