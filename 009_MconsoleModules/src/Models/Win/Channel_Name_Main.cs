using DevOperate;
using Mconsole.Services;
using System.Collections.Generic;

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

        /// <summary>
        /// Keeps the edited map, a renamed channel (old key -> new name) under its new name only in
        /// the group edited (an old key another renamed row took as its new name stays), and sends the renamed channels' blocks, the ones the dialog's OK
        /// changed, to the device the dialog was handed.
        /// </summary>
        public static void RestoreFromOrigin(Dictionary<byte, Dictionary<string, ProChanel_Name_Set>> origin, byte group, Dictionary<string, string> renamed, DevRelatedInfo devInfo)
        {
            Origin = origin;
            foreach (var name in renamed)
            {
                if (!renamed.ContainsValue(name.Key))
                    origin[group].Remove(name.Key);
                DevOperateRelevantMethod.Instance.SendChannelName(devInfo, origin[group][name.Value]);
            }
        }
    }
}
