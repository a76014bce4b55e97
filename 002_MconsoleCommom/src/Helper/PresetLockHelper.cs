using DevOperate;

namespace Mconsole.Commom.Helper
{
    public class PresetLockHelper
    {
        /// <summary>
        /// The device's preset lock word (PresetLockParam.LockObject) has one bit per lock object:
        /// inputs, outputs and the route. Source and input channels fall under the input lock,
        /// every other channel type under the output lock.
        /// </summary>
        private static bool IsLocked(DevMess devMess, Enum_Channel_Type ChannelType)
        {
            var param = devMess?.PresetLockParam?.PresetLockParam;
            if (param == null) return false;
            var status = new PresetLockStatu { LockObject = param.LockObject };
            switch (ChannelType)
            {
                case Enum_Channel_Type.Src:
                case Enum_Channel_Type.In:
                case Enum_Channel_Type.In_Virtual:
                    return status.IsInputLock;
                default:
                    return status.IsOutputLock;
            }
        }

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
            return IsLocked(devMess, ChannelType);
        }
        public static bool GetSpeakerLockState(DevMess devMess, string Channel, Enum_Channel_Type ChannelType,DevOperate.Enum_SpeakerType module)
        {
            return IsLocked(devMess, ChannelType);
        }
    }
}
