using AppHelper;
using DevOperate;
using System.Collections.Generic;

namespace Calvonia.Modules.Commons
{
    /// <summary>
    /// The device the matrix screens work on: the selected device's mixer (null while no device is
    /// selected) and the operations on its crosspoints.
    /// </summary>
    public static class CalvoniaDevice
    {
        /// <summary>Token of the message sent (with the device's guid) when another device is selected.</summary>
        public const string BroadcastLibrarySelectByID = "BroadcastLibrarySelectByID";

        /// <summary>Token of the message sent (with the newly selected mixer) when another device is selected.</summary>
        public const string BroadcastLibrarySelectByModel = "BroadcastLibrarySelectByModel";

        /// <summary>Token of the message sent (with the mixer) when its crosspoint mutes change.</summary>
        public const string BroadcastVisibleMuteChange = "BroadcastVisibleMuteChange";

        /// <summary>Token of the message sent (with the mixer) when its crosspoint gains change.</summary>
        public const string BroadcastVisibleVolustChange = "BroadcastVisibleVolustChange";

        /// <summary>Token of the message sent (with the work mode) when the mixer's work mode changes.</summary>
        public const string BroadcastWorkMode = "BroadcastWorkMode";

        /// <summary>Token of the message sent (channels, on) when a bridge line is chosen.</summary>
        public const string BroadcastBridgeLine = "BroadcastBridgeLine";

        static CalvoniaDevice()
        {
            CSysMess.CurDeviceChanged += (guid, rel, mess) =>
            {
                Messenger.Default.Send(guid, BroadcastLibrarySelectByID);
                Messenger.Default.Send(SelectMixer, BroadcastLibrarySelectByModel);
            };
        }

        /// <summary>The selected mixer's channel numbers, "Main" and "Log" sets.</summary>
        public static List<ChansData> ChansDatas => SelectMixer == null ? new List<ChansData>()
            : new List<ChansData> { ChanModel.GetSelectChanData(SelectMixer), ChanModel.GetSelectChanData(SelectMixer, false) };

        /// <summary>The bridge line the lines screen shows: "bridge" and its two channels, or null.</summary>
        public static string[] BridgeLine { get; private set; }

        /// <summary>Keeps (on) or drops (off) the bridge line of the given channels.</summary>
        public static void SelectBridgeLine(string[] chans, bool value) => BridgeLine = value ? chans : null;

        public static CalvoniaMixer SelectMixer => CSysMess.CurMess?.MixerList == null ? null : new CalvoniaMixer(CSysMess.CurMess);

        public static MixerDataControl DataControl { get; } = new MixerDataControl();
    }
}
