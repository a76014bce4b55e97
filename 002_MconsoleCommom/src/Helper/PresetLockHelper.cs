using DevOperate;

namespace Mconsole.Commom.Helper
{
    public class PresetLockHelper
    {

        /// <summary>
        /// Returns true for every input; arguments are not read.
        /// </summary>
        public static bool GetLockState(DevMess devMess, string Channel, Enum_Channel_Type ChannelType)
        {
            return true;
        }

        public static bool GetLockState(DevMess devMess, string Channel, Enum_Channel_Type ChannelType,
            Enum_SpeakerType module)
        {
            return true;
        }

        public static bool GetLockState(DevMess devMess, Enum_Channel_Type ChannelType)
        {
            return true;
        }
        /// <summary>
        /// Returns true for every input, like the GetLockState overloads.
        /// </summary>
        public static bool GetSpeakerLockState(DevMess devMess, string Channel, Enum_Channel_Type ChannelType,DevOperate.Enum_SpeakerType module)
        {
            return true;
        }
    }
}
