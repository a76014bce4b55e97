using DevOperate;
using Mconsole.Services;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// The channel names of the current device, by channel group (255 = all), as the channel name
    /// dialog edits them.
    /// </summary>
    public static class Channel_Name_Main
    {
        public static Dictionary<byte, Dictionary<string, ProChanel_Name_Set>> Origin { get; private set; }

        /// <summary>The channel types a group of the dialog's list holds.</summary>
        public static Enum_Channel_Type[] GetEnum_Chanel_Type(byte type)
        {
            return new[] { (Enum_Channel_Type)type };
        }

        /// <summary>Keeps the edited map and sends every name block in it to the device the dialog was handed.</summary>
        public static void RestoreFromOrigin(Dictionary<byte, Dictionary<string, ProChanel_Name_Set>> origin, DevRelatedInfo devInfo)
        {
            Origin = origin;
            foreach (ProChanel_Name_Set name in origin.Values.SelectMany(g => g.Values).Distinct())
                DevOperateRelevantMethod.Instance.SendChannelName(devInfo, name);
        }
    }
}
