using DevOperate;
using DevOperate.数据结构模型.Meeting;
using Mconsole.Modules.Models.Common;
using Mconsole.Services;
using System;
using System.Linq;

namespace Mconsole.Modules.Models.Meeting
{
    /// <summary>
    /// The meeting devices' operations, reached as Dipr.OperateDev.
    /// </summary>
    public static class Dipr
    {
        public static MeetingDevOperate OperateDev { get; } = new MeetingDevOperate();
    }

    /// <summary>
    /// Each operation builds the block for one meeting device (its type and code, from
    /// MainData.DevList) and queues it on the link of its host, the current device; done runs
    /// once the block is queued.
    /// </summary>
    public partial class MeetingDevOperate
    {
        public void setIpInfo(DevNetSet net, string code, Action<bool> done)
        {
            net.Dev_Type = DevType(code);
            net.Code = ushort.Parse(code);
            net.Aes_mdl_ip ??= new byte[4];
            net.Aes_mdl_mask ??= new byte[4];
            net.Aes_mdl_gw ??= new byte[4];
            net.Aes_mdl_dns ??= new byte[4];
            Send(net, CFunIndex.FUN_DEV_NET_SET, done);
        }

        public void clearDev(string code, Action<bool> done) => Send(Remove(code), CFunIndex.FUN_DEV_REMOVE_SET, done);

        public void factoryReset(string code, Action<bool> done) => Send(Remove(code), CFunIndex.RestAll, done);

        /// <summary>Asks the host again for the devices it holds, so their list is built anew.</summary>
        public void recovery() => Send(null, CFunIndex.GET_BroadCast, null);

        /// <summary>The device's EQ as last read from the host, or its flat EQ when none was read.</summary>
        public void getEQInfo(string code, out Dev_EQ info)
        {
            ushort c = ushort.Parse(code);
            info = CSysMess.CurMess?.MeetingEQList?.Values.SelectMany(eq => eq.Dev_EQ ?? new Dev_EQ[0]).FirstOrDefault(eq => eq?.Code == c)
                ?? new Dev_EQ { Code = c, EQList = Enumerable.Range(0, 3).Select(i => new DevOperate.数据结构模型.Meeting.EQ { Fc = 250 * (float)Math.Pow(8, i), Q = 1 }).ToArray(), HPF = new HLPF { Fc = 20 }, LPF = new HLPF { Fc = 20000 } };
        }

        /// <summary>Sends the device's EQ (its code, bands, high and low pass) to the host.</summary>
        public void setEQInfo(string code, Dev_EQ info) => Send(info, CFunIndex.FUN_MEETING_EQ_SET, null);

        private static byte DevType(string code) => (byte)(MainData.DevList.FirstOrDefault(d => d.ID.ToString() == code)?.TypeID ?? 0);

        private static DevRemoveAndReset Remove(string code) => new DevRemoveAndReset { Dev_Type = DevType(code), Code = ushort.Parse(code) };

        private static void Send(object block, CFunIndex fun, Action<bool> done)
        {
            if (DevOperateRelevantMethod.Instance?.SendBlock(CSysMess.CurDevRel, block, fun) == true)
                done?.Invoke(true);
        }
    }
}
