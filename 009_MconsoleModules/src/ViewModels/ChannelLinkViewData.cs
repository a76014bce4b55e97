namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// One channel of the channel link list.
    /// </summary>
    public class ChannelLinkViewData
    {
        public int Num { get; set; }

        public bool IsChecked { get; set; }
    }
}
