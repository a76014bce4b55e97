using Mconsole.Commom.Resource.Lang;

namespace Mconsole.Commom
{
    /// <summary>Messages the screens report after a device operation.</summary>
    public enum DevMsg
    {
        Success,
        Set_Success,
    }

    /// <summary>
    /// Text of a device message in the current language.
    /// </summary>
    public class MessageCommonClass
    {
        private static readonly MessageCommonClass _instance = new MessageCommonClass();

        public static MessageCommonClass getInstance()
        {
            return _instance;
        }

        public string GetMessage(DevMsg msg)
        {
            return ResourceManager.GetSysResource(msg.ToString());
        }
    }
}
