using DevOperate;

namespace Calvonia.Modules.Models.FunctionModule
{
    public partial class ChannelFunctionModel
    {
        public ChannelFunctionModel()
        {
        }

        /// <summary>The item of the given channel function.</summary>
        public ChannelFunctionModel(ChannelFunction function)
        {
            ChannelFunction = function;
        }

        /// <summary>The item's channel function, as the total panel names it.</summary>
        public ChannelFunction MyChannelFunction => ChannelFunction;

        private bool _is_show;
        private bool _isLock;

        /// <summary>Whether the item shows, and whether it is locked (not the one being set).</summary>
        public bool Is_show { get => _is_show; set => SetProperty(ref _is_show, value); }
        public bool IsLock { get => _isLock; set => SetProperty(ref _isLock, value); }
    }
}
