using DevOperate;
using Mconsole.Commom.Services;
using System.Collections.Generic;

namespace Mconsole.Commom.Util
{
    /// <summary>
    /// A FIR write of many chunks: the setting frame, then one frame per chunk.
    /// </summary>
    public static class FIROperate_MTT
    {
        public static Queue<DataFrame> MulWriteFir(DevRelatedInfo devInfo, string channel, FIRParam firParam, List<FIRDataSet> fIRData)
        {
            return new FirparamService(devInfo, channel, firParam, fIRData).WriteFirParam();
        }
    }
}
