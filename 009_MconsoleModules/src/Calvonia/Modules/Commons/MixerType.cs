namespace Calvonia.Modules.Commons
{
    /// <summary>How a crosspoint button shows: routed or not, and its text.</summary>
    public class MixerType
    {
        public bool IsCheck { get; set; }
        public string TypeName { get; set; }
    }
}
