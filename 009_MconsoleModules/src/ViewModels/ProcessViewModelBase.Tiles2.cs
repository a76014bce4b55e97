namespace Mconsole.Modules.ViewModels
{
    public partial class ProcessViewModelBase
    {
        /// <summary>
        /// The panel view the home screen opens for this tile: XxxProcessViewModel opens XxxView,
        /// the limiter tile its LimiterView; a tile made for another panel (the matrix lines') names it.
        /// </summary>
        public virtual string PanelName { get => panelName ?? GetType().Name.Replace("ProcessViewModel", "View").Replace("LimitView", "LimiterView"); set => panelName = value; }
        private string panelName;

        /// <summary>
        /// The channel the panel opens on: the tile's own (channel type and number, "In2", as the
        /// device lists key it).
        /// </summary>
        public string PanelKey => ChannelType + Channel;
    }
}
