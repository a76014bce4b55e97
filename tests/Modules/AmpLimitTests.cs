using DevOperate;
using Mconsole.Commom.Services;
using Mconsole.Modules.Models.FunctionModule.AMP;
using Mconsole.Modules.ViewModels;
using System;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The amplifier limit screen against the device stand-in: its rows come from the device's mode
    /// list, and a limit above the row's highest voltage or current is brought down to it and sent back, one
    /// below it stays.
    /// </summary>
    public class AmpLimitTests : LinkedPanelTest
    {
        public override void Dispose()
        {
            CSysMess.GuidAndDevRel.Clear();
            base.Dispose();
        }

        [Fact]
        public void VoltageAboveTheRowsLimitIsSentDownToIt()
        {
            byte[] list = new byte[40];
            BitConverter.GetBytes(100f).CopyTo(list, 8);
            BitConverter.GetBytes(5f).CopyTo(list, 12);
            BitConverter.GetBytes(70.5f).CopyTo(list, 28);
            _device.Kept[CFunIndex.AMP_V_I_P] = list;
            CSysMess.GuidAndDevRel["MXA20"] = CSysMess.CurDevRel;
            CSysMess.CurMess = new DevMess { DevGuid = "MXA20" };

            AMPLimitViewModel panel = new AMPLimitViewModel(new AMPOperateService());
            for (int i = 0; i < 100 && !(panel.AMPLimitList?.Count > 0); i++)
                Thread.Sleep(50);
            Assert.Equal(2, panel.AMPLimitList.Count);
            _device.Kept.TryRemove(CFunIndex.AMP_V_I_P, out _);

            ProAMPLimitModel row = panel.AMPLimitList[0];
            row.LimitInfo.MaxVValue = 60;
            row.LimitInfo.MaxCValue = 100;
            panel.ValueChangedCommand.Execute(row);

            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.AMP_V_I_P, out kept); i++)
                Thread.Sleep(50);
            Assert.NotNull(kept);
            Assert.Equal(60f, BitConverter.ToSingle(kept, 8));
            Assert.Equal(5f, BitConverter.ToSingle(kept, 12));
            Assert.Equal(70.5f, BitConverter.ToSingle(kept, 28));
            Assert.Equal(60f, ((VIEW_InputVoltage_Control681)row.Param[1]).Number);
        }
    }
}
