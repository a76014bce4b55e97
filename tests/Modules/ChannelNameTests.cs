using DevOperate;
using Mconsole.Modules.ViewModels.Wins;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The channel name dialog on the device the home screen builds, against the device stand-in on
    /// loopback. Nothing in this version opens the dialog: it is handed the device's input name
    /// blocks by channel, as its "All" group.
    /// </summary>
    public class ChannelNameTests : HomeDeviceTest
    {
        [Fact]
        public void ARenameSendsTheRenamedChannelOnceAndDropsItsOldKey()
        {
            var names = new Dictionary<byte, Dictionary<string, ProChanel_Name_Set>> { [255] = new Dictionary<string, ProChanel_Name_Set>(Mess.In_ChannelNames) };
            ProChanel_Name_Set in1 = Mess.In_ChannelNames["In1"];

            ChannelNameSettingViewModel dialog = new ChannelNameSettingViewModel();
            dialog.OnDialogOpened(new DialogParameters { { "channel_name", names }, { "devInfo", CSysMess.CurDevRel }, { "devmess", Mess } });
            dialog.ChannelList.Single(r => r.Name == "In1").Name = "Lectern";
            dialog.OKClick(null);

            Assert.Null(dialog.Message);
            Assert.Equal(new[] { "In2", "Lectern" }, names[255].Keys.OrderBy(k => k));
            Assert.Equal(in1.chanel_Idx, names[255]["Lectern"].chanel_Idx);
            Assert.Contains("Lectern", Encoding.UTF8.GetString(Kept(CFunIndex.FUN_CHANNEL_NAME_SET, in1, k => true)));
            Assert.Equal(1, Frames(CFunIndex.FUN_CHANNEL_NAME_SET));
        }
    }
}
