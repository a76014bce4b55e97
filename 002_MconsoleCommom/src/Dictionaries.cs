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
        public static DevMess curDevMess = new DevMess();

        public static Dictionary<string, DevRelatedInfo> curDevRelatedInfo = new Dictionary<string, DevRelatedInfo>();
    }
}
