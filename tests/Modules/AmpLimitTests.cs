using DevOperate;
using Mconsole.Commom.Services;
using Mconsole.Modules.Models.FunctionModule.AMP;
using Mconsole.Modules.ViewModels;
using System;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The amplifier limit screen on the amplifier the program builds, against the device stand-in:
    /// its rows come from the device's mode list, and a voltage typed into a row goes back to the
    /// device as the mode list. Its OK step brings a limit down to the row's highest only on four
    /// models of another version (the device's guid "MXA20", "MXA30", "MXA40", "MSR20") or object
    /// type 44, which no device of this version is.
    /// </summary>
    public class AmpLimitTests : HomeDeviceTest
    {
        public AmpLimitTests() : base("Rs485/AMP.json")
        {
        }

        [Fact]
        public void AVoltageTypedIntoARowGoesToTheDeviceOnceAsTheModeList()
        {
            byte[] list = new byte[40];
            BitConverter.GetBytes(100f).CopyTo(list, 8);
            BitConverter.GetBytes(5f).CopyTo(list, 12);
            BitConverter.GetBytes(70.5f).CopyTo(list, 28);
            _device.Kept[CFunIndex.AMP_V_I_P] = list;

            AMPLimitViewModel panel = new AMPLimitViewModel(new AMPOperateService());
            Assert.True(Wait(() => panel.AMPLimitList?.Count > 0));
            Assert.Equal(2, panel.AMPLimitList.Count);
            _device.Kept.TryRemove(CFunIndex.AMP_V_I_P, out _);

            // The row's voltage box (AMPLimitView binds it to the parameter's Number).
            ((VIEW_InputVoltage_Control681)panel.AMPLimitList[0].Param[1]).Number = 60;

            byte[] kept = null;
            Assert.True(Wait(() => _device.Kept.TryGetValue(CFunIndex.AMP_V_I_P, out kept)));
            Assert.Equal(60f, BitConverter.ToSingle(kept, 8));
            Assert.Equal(5f, BitConverter.ToSingle(kept, 12));
            Assert.Equal(70.5f, BitConverter.ToSingle(kept, 28));
            Assert.Equal(1, Frames(CFunIndex.AMP_V_I_P));
        }
    }
}
