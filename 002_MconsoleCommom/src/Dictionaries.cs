using DevOperate;
using System.Collections.Generic;

namespace Mconsole.Commom
{
    /// <summary>
    /// The device the console is working on, read by the amplifier panels: its message and its
    /// link info keyed by DevGuid.
    /// </summary>
    public static class Dictionaries
    {
        /// <summary>The device opened in the console (CSysMess.CurMess, which the function panels read too).</summary>
        public static DevMess curDevMess { get => CSysMess.CurMess; set => CSysMess.CurMess = value; }

        /// <summary>The devices' link info by guid (CSysMess.GuidAndDevRel).</summary>
        public static IDictionary<string, DevRelatedInfo> curDevRelatedInfo => CSysMess.GuidAndDevRel;

        /// <summary>
        /// Linked channel groups of the device (group name, its channels) and the gain limits per
        /// channel, read by the gain strips.
        /// </summary>
        public static Dictionary<string, List<string>> curGroupAPChannel = new Dictionary<string, List<string>>();

        public static Dictionary<string, ProGainLimit> curProGainLimit = new Dictionary<string, ProGainLimit>();
    }
}
