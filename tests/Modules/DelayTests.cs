using DevOperate;
using Mconsole.Services;
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// A channel's delay block against the device stand-in on loopback.
    /// </summary>
    public class DelayTests : LinkedPanelTest
    {
        [Fact]
        public void DelaySetReachesTheDevice()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            DevRelatedInfo rel = CSysMess.CurDevRel;
            ProDelay delay = new ProDelay();
            delay.Delay.Time = 12.5f;

            Assert.True(link.SendDelay(rel, delay));
            byte[] time = BitConverter.GetBytes(12.5f), kept = null;
            Func<bool> arrived = () => _device.Kept.TryGetValue(CFunIndex.FUN_DELAY_SET, out kept)
                && Enumerable.Range(0, kept.Length - 3).Any(i => kept.Skip(i).Take(4).SequenceEqual(time));
            for (int i = 0; i < 100 && !arrived(); i++)
                Thread.Sleep(50);
            Assert.True(arrived());
        }
    }
}
