namespace Calvonia.Modules.Commons
{
    /// <summary>An output of a mixer by position, with its mute ("On"/"Off").</summary>
    public class OutNameSet
    {
        public int Num { get; set; }
        public string Mute { get; set; }
    }
}
