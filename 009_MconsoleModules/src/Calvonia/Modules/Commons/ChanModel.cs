using System.Linq;

namespace Calvonia.Modules.Commons
{
    /// <summary>The channel numbers a mixer's matrix shows.</summary>
    public static class ChanModel
    {
        /// <summary>
        /// Channel numbers as text: inputs 1..InMaxCount, then the outputs numbered on after them
        /// (the numbering CalvoniaMixer.ChanNameString reads).
        /// </summary>
        public static ChansData GetSelectChanData(CalvoniaMixer mixer, bool main = true)
        {
            return new ChansData
            {
                Type = main ? "Main" : "Log",
                Ins = Enumerable.Range(1, mixer.Model.InMaxCount).Select(n => n.ToString()).ToList(),
                Outs = Enumerable.Range(mixer.Model.InMaxCount + 1, mixer.Model.OutMaxCount).Select(n => n.ToString()).ToList(),
            };
        }
    }
}
