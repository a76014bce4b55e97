using DevOperate;
using System.Collections.Generic;

namespace Mconsole.Modules.ViewModels
{
    public partial class ProcessViewModelBase
    {
        /// <summary>
        /// Points the tile at its node, channel and channel type, then reads its data again
        /// (the tile views call it once their channel is known).
        /// </summary>
        public void ReInit(string code, string channel, Enum_Channel_Type type)
        {
            Code = code;
            Channel = channel;
            ChannelType = type;
            CreateData();
        }

        /// <summary>
        /// The device block of this tile's channel in a per-channel list of the device (keyed by
        /// channel type and number, "In1", as the panels key them), or null while the tile has no
        /// channel or the device has no such list.
        /// </summary>
        protected T ChannelBlock<T>(Dictionary<string, T> list) where T : class
        {
            return Channel != null && list != null && list.TryGetValue(PanelKey, out T block) ? block : null;
        }
    }
}
