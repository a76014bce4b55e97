using System.Collections.Generic;

namespace Calvonia.Modules.Commons
{
    /// <summary>A mixer's input and output channel numbers, as text.</summary>
    public class ChansData
    {
        public string Type { get; set; }
        public List<string> Ins { get; set; } = new List<string>();
        public List<string> Outs { get; set; } = new List<string>();
    }
}
