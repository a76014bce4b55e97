using DevOperate;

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
    }
}
