/*
 * Plain auto-properties for type, freq, order, gain and q; nothing constrains or validates these
 * values.
 */
using Prism.Mvvm;

namespace DevOperate
{
    public class iirObj
    {
        public string type { get; set; }
        public float freq { get; set; }

        public int order { get; set; }

        public float gain { get; set; }

        public float q { get; set; }
    }
}
