/*
 * Holds one channel function record as plain settable properties, with no logic or validation of
 * its own.
 */
namespace Mconsole.Commom.Models.Database
{
    public class ChannelFunctions
    {
        public int proid { get; set; }
        public string module { get; set; }
        public string txt { get; set; }
        public string enable { get; set; }
        public string channelType { get; set; }
        public int index { get; set; }
    }
}
