using DevOperat;
using DevOperate;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The channel amplifier dialog on the amplifier the program builds, against the device stand-in:
    /// opening it for the selected channel writes the chip type's NO pack and reads its rows' gain
    /// registers back. Nothing in this version fills the amplifier's list of gain pieces
    /// (DevMess.ChanGainInfo) nor opens the dialog, so the pieces are added to the built amplifier.
    /// </summary>
    public class ChannelAmpInfoTests : HomeDeviceTest
    {
        public ChannelAmpInfoTests() : base("Rs485/AMP.json")
        {
        }

        [Fact]
        public void OpeningWritesTheChipPackAndReadsTheGains()
        {
            Mess.ChanGainInfo.Add(new ChanAMPInfo { Type = ChannelAMPInfoType.GENERAL, PieceNO = 3 });
            Mess.ChanGainInfo.Add(new ChanAMPInfo { Type = ChannelAMPInfoType.GENERAL, PieceNO = 2 });
            CSysMess.CurDevRel.devIndex = 2;
            _device.Registers[((byte)ChannelAMPInfoType.GENERAL, 2)] = 7;

            ChannelAMPInfoViewModel dialog = new ChannelAMPInfoViewModel(null);
            dialog.OnDialogOpened(new DialogParameters());
            Assert.True(Wait(() => dialog.ScrollName != null));

            Assert.Single(dialog.AMPInfos);
            Assert.Equal((ushort)7, dialog.AMPInfos[0].Gain2);
            // Type GENERAL, register 0, value 0, two pieces, lowest piece 2, channel CH2 -> 1.
            Assert.Equal(new byte[] { 1, 0, 0, 0, 2, 2, 1, 0 }, _device.Kept[CFunIndex.FUN_CHIP_NO_SET]);
        }
    }
}
