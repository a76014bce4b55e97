using AppHelper;
using DevOperate;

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

        static CalvoniaDevice()
        {
            CSysMess.CurDeviceChanged += (guid, rel, mess) => Messenger.Default.Send(guid, BroadcastLibrarySelectByID);
        }

        public static CalvoniaMixer SelectMixer => CSysMess.CurMess?.MixerList == null ? null : new CalvoniaMixer(CSysMess.CurMess);

        public static MixerDataControl DataControl { get; } = new MixerDataControl();
    }
}
