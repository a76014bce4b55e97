/*
 * Holds one channel link record as plain settable properties; the enable flags are ints, not
 * bools, so any integer value fits.
 */
namespace Mconsole.Commom.Models.Database
{
    public class ChannelLink
    {
        public int Proid { get; set; }
        public int bit { get; set; }
        public string module { get; set; }
        public int modelueindex { get; set; }
        public int paramcount { get; set; }
        public string paramname { get; set; }
        public int inenabled { get; set; }
        public int outenabled { get; set; }
    }
}
