using Prism.Events;

namespace TeltaRex.Events
{
    /// <summary>
    /// Shows (true) or hides the tool's busy indicator.
    /// </summary>
    public class LoadingEvent : PubSubEvent<bool>
    {
    }

    /// <summary>
    /// Shows, moves or hides the tool's progress bar.
    /// </summary>
    public class ProgressBarEvent : PubSubEvent<ProgressBarParam>
    {
    }

    public class ProgressBarParam
    {
        public bool IsShow { get; set; }

        /// <summary>
        /// Percent done.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// value out of max as a percentage: 4 of 8 gives 50; no max gives 100.
        /// </summary>
        public static int GetValue(int value, int max)
        {
            return max <= 0 ? 100 : value * 100 / max;
        }
    }
}
