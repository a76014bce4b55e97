using DevOperate;
using System.Collections.Generic;
using System.Linq;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// A channel's FIR point counts, as the device's FIR settings hold them.
    /// </summary>
    public class ChannelMess
    {
        public int channelID { get; set; }
        /// <summary>Order of the channel's low-pass (input) FIR.</summary>
        public int LowPass_ptNm { get; set; }
        /// <summary>Order of the channel's high-pass (speaker) FIR.</summary>
        public int HighPass_ptNm { get; set; }
    }

    public static class VerifyCfg
    {
        public static ChannelMess GetChannelMess(DevMess dev)
        {
            return new ChannelMess
            {
                channelID = dev.ChannelID,
                LowPass_ptNm = Order(dev.FirParam_In, dev.ChannelID),
                HighPass_ptNm = Order(dev.FirParam_Spk, dev.ChannelID),
            };
        }

        private static int Order(List<FIRParam> pars, int channel)
        {
            return pars?.FirstOrDefault(p => p.Channel == channel)?.Order ?? 0;
        }
    }
}
