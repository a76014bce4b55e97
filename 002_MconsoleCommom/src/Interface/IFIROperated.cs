using DevOperate;
using System.Collections.Generic;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// FIR parameters of a channel written to a device: the frames to send, in order.
    /// </summary>
    public interface IFIROperated
    {
        Queue<DataFrame> WriteFirParam(DevRelatedInfo devInfo, string channel, FIRParam firParam, List<FIRDataSet> fIRData);
    }
}
