using DevOperate;
using PeltaNix;
using PeltaNix.Model;

namespace Mconsole.Services
{
    public partial class DevOperateRelevantMethod
    {
        /// <summary>Queues a mixer crosspoint block on the device's link.</summary>
        public bool SendMixer(DevRelatedInfo rel, ProMixer mixer)
        {
            if (rel?.Ip == null || !ClientConnectCollection.TryGetValue(rel.Ip, out DevConnection link)) return false;
            BaseMode bas = new BaseMode { ProductID = rel.proid, DevAddr = rel.addr };
            DevConn.SendFrameAdd(link.Conn._key, DataAnalysis.BuildFrame(bas, mixer, CFunIndex.FUN_MIXER_SET, true));
            return true;
        }
    }
}
