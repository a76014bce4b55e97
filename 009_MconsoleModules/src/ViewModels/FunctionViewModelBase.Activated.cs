using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    public partial class FunctionViewModelBase
    {
        /// <summary>The function code of the home screen row a panel is placed on.</summary>
        public string ActivatedNodeCode { get; set; }

        /// <summary>The channel type of that row: the panel's ChannelType.</summary>
        public Enum_Channel_Type ActivatedChannelType { get => ChannelType; set => ChannelType = value; }
    }
}
