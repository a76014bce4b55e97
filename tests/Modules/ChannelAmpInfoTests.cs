using DevOperat;
using DevOperate;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The channel amplifier dialog against the device stand-in: opening it for the selected
    /// channel writes the chip type's NO pack and reads its rows' gain registers back.
    /// </summary>
    public class ChannelAmpInfoTests : LinkedPanelTest
    {
        [Fact]
        public void OpeningWritesTheChipPackAndReadsTheGains()
        {
            CSysMess.CurMess = new DevMess
            {
                ChanGainInfo = new List<ChanAMPInfo>
                {
                    new ChanAMPInfo { Type = ChannelAMPInfoType.GENERAL, PieceNO = 3 },
                    new ChanAMPInfo { Type = ChannelAMPInfoType.GENERAL, PieceNO = 2 },
                },
            };
            CSysMess.CurDevRel.devIndex = 2;
            _device.Registers[((byte)ChannelAMPInfoType.GENERAL, 2)] = 7;

            ChannelAMPInfoViewModel dialog = new ChannelAMPInfoViewModel(null);
            dialog.OnDialogOpened(new DialogParameters());
            for (int i = 0; i < 100 && dialog.ScrollName == null; i++)
                Thread.Sleep(50);

            Assert.Single(dialog.AMPInfos);
            Assert.Equal((ushort)7, dialog.AMPInfos[0].Gain2);
            // Type GENERAL, register 0, value 0, two pieces, lowest piece 2, channel CH2 -> 1.
            Assert.Equal(new byte[] { 1, 0, 0, 0, 2, 2, 1, 0 }, _device.Kept[CFunIndex.FUN_CHIP_NO_SET]);
        }
    }
}
