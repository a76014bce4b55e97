using Calvonia.Modules.Commons;

namespace Mconsole.Modules.ViewModels
{
    public partial class FunctionViewModelBase
    {
        /// <summary>The conference mixer path the conference panels read (AEC, ANC, AFC).</summary>
        protected MixPathProxy Dp { get; } = new MixPathProxy();

        /// <summary>The AI noise blocks the conference panels read.</summary>
        protected AFCProxy _AFC { get; } = new AFCProxy();

        /// <summary>Bindings read every property of the panel again.</summary>
        protected void RefreshView()
        {
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>The panel stops following the channel selection of its device.</summary>
        protected void Disconnect()
        {
            if (mess?.Events != null)
                mess.Events.SelectChannelEvent -= SelectChannelEvent;
        }
    }
}
