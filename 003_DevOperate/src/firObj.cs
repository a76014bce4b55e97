/*
 * Plain auto-properties for rate, taps and a float list b; taps is not tied to the count of b.
 */
using System.Collections.Generic;

namespace DevOperate
{
    public class firObj
    {
        public int rate { get; set; }

        public int taps { get; set; }

        public List<float> b { get; set; }        
    }
}
