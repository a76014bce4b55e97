using System;

namespace DevOperate
{
    /// <summary>
    /// Device helpers: the link type a device's traffic way names.
    /// </summary>
    public static class Isdevice
    {
        /// <summary>
        /// The Enum_ConnectType named by the traffic way (case ignored); a network link when it names none.
        /// </summary>
        public static Enum_ConnectType GetConnType(string trafficWay)
        {
            return Enum.TryParse(trafficWay, true, out Enum_ConnectType type) ? type : Enum_ConnectType.Network;
        }
    }
}
