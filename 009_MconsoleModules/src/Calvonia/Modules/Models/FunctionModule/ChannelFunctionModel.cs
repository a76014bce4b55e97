/*
 * Partial model for one channel function entry. It pairs the ChannelFunction data with a WPF Brush
 * and a string, SelectedBackground and SelectedText, which are both bindable.
 */
using DevOperate;
using Mconsole.Modules.Models.FunctionModule;

namespace Calvonia.Modules.Models.FunctionModule
{
    /// <summary>
    /// 功能项
    /// </summary>
    public partial class ChannelFunctionModel:FunctionModelBase
    {
        private ChannelFunction _channelFunction;

        public ChannelFunction ChannelFunction
        {
            get { return _channelFunction; }
            // Bindings are notified before the parameterless Changed runs. The two properties
            // below never call Changed, so setting them only refreshes bindings.
            set { _channelFunction = value; RaisePropertyChanged(); Changed();}
        }

        private System.Windows.Media.Brush _SelectedBackground;

        public System.Windows.Media.Brush SelectedBackground
        {
            get { return _SelectedBackground; }
            set { _SelectedBackground = value; RaisePropertyChanged(); }
        }

        private string _selectedText;

        public string SelectedText
        {
            get { return _selectedText; }
            set { _selectedText = value; RaisePropertyChanged(); }
        }
    }

}
