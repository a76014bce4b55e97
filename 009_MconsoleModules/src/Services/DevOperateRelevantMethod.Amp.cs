using DevOperate;
using PeltaNix.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Mconsole.Services
{
    /// <summary>
    /// The amplifier blocks (limits, protection, backup restore) on the device's link.
    /// </summary>
    public partial class DevOperateRelevantMethod
    {
        /// <summary>The amplifier panels' edits (SoundControl) go out on the program's link.</summary>
        static DevOperateRelevantMethod() => SoundControl.Send = (rel, block, fun) => Instance?.SendBlock(rel, block, fun) == true;

        /// <summary>Queues one parameter block under its set code on the device's link.</summary>
        public bool SendBlock(DevRelatedInfo rel, object block, CFunIndex fun)
        {
            if (rel?.Ip == null || !ClientConnectCollection.TryGetValue(rel.Ip, out DevConnection link)) return false;
            BaseMode bas = new BaseMode { ProductID = rel.proid, DevAddr = rel.addr };
            DevConn.SendFrameAdd(link.Conn._key, DataAnalysis.BuildFrame(bas, block, fun));
            return true;
        }

        /// <summary>Devices waiting for their mode list (the amplifier limits), per link key.</summary>
        private readonly ConcurrentDictionary<string, Tuple<DevMess, Action>> ampLimitReads = new ConcurrentDictionary<string, Tuple<DevMess, Action>>();

        /// <summary>
        /// Asks the device for its mode list (FUN_DEV_MODE_LIST); the answer becomes mess.AMP_V_I_P_Upper,
        /// then done runs. Asked in the frame layout the link's dispatcher reads the answer in.
        /// </summary>
        public bool ReadAMPLimits(DevRelatedInfo rel, DevMess mess, Action done)
        {
            if (mess == null || rel?.Ip == null || !ClientConnectCollection.TryGetValue(rel.Ip, out DevConnection link)) return false;
            ReceiveBLL.ReadBack_Event -= AMPLimitReadBack;
            ReceiveBLL.ReadBack_Event += AMPLimitReadBack;
            ampLimitReads[link.Conn._key] = Tuple.Create(mess, done);
            BaseMode bas = new BaseMode { ProductID = rel.proid, DevAddr = rel.addr };
            DevConn.SendFrameAdd(link.Conn._key, DataAnalysis.BuildFrame(bas, null, CFunIndex.FUN_DEV_MODE_LIST));
            return true;
        }

        private void AMPLimitReadBack(string key, object block)
        {
            if (!(block is List<AMP_V_I_P_Upper> limits) || !ampLimitReads.TryRemove(key, out Tuple<DevMess, Action> waiting))
                return;
            waiting.Item1.AMP_V_I_P_Upper = limits;
            waiting.Item2?.Invoke();
        }
    }
}
