using System.Collections;
using System.Reflection;
using DevOperate;

namespace Mconsole.Commom.Helper
{
    public partial class DevHelper
    {
        /// <summary>
        /// The DevMess list that holds a module of a channel type (as the device files name them:
        /// "Gain", "Input"), and the key of channel number channel in it ("In1"); null when the
        /// device has no such list.
        /// </summary>
        public static IDictionary ModuleList(DevMess dm, string module, string channelType, string channel, out string key)
        {
            key = null;
            if (dm == null || !ModuleLists.TryGetValue(module ?? "", out string list) || !ChannelKeys.TryGetValue(channelType ?? "", out string type))
                return null;
            key = type + channel;
            PropertyInfo prop = typeof(DevMess).GetProperty(string.Format(list, type));
            return prop?.GetValue(dm) as IDictionary;
        }
    }
}
