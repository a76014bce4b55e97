using DevOperate;
using PeltaNix.Model;

namespace Mconsole.Services
{
    /// <summary>
    /// The amplifier blocks (limits, protection, backup restore) on the device's link.
    /// </summary>
    public partial class DevOperateRelevantMethod
    {
        /// <summary>Queues one parameter block under its set code on the device's link.</summary>
        public bool SendBlock(DevRelatedInfo rel, object block, CFunIndex fun)
        {
            if (rel?.Ip == null || !ClientConnectCollection.TryGetValue(rel.Ip, out DevConnection link)) return false;
            BaseMode bas = new BaseMode { ProductID = rel.proid, DevAddr = rel.addr };
            DevConn.SendFrameAdd(link.Conn._key, DataAnalysis.BuildFrame(bas, block, fun, true));
            return true;
        }
    }
}
