using DevOperate;
using Mconsole.Modules.ViewModels.Wins;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The channel name dialog against the device stand-in on loopback.
    /// </summary>
    public class ChannelNameTests : LinkedPanelTest
    {

        [Fact]
        public void RenamedChannelReachesTheDevice()
        {
            // The dialog is handed the stand-in; the current device is another one.
            DevRelatedInfo rel = CSysMess.CurDevRel;
            CSysMess.CurDevRel = new DevRelatedInfo { ip = "127.0.0.9", guid = "other" };
            rel.inputnum = 8;
            ProChanel_Name_Set in1 = new ProChanel_Name_Set { channel_name = "In1", chanel_Idx = 3, chanel_type = Enum_Channel_Type.Mic_Channel };
            var names = new Dictionary<byte, Dictionary<string, ProChanel_Name_Set>> { [255] = new Dictionary<string, ProChanel_Name_Set> { ["In1"] = in1 } };

            ChannelNameSettingViewModel dialog = new ChannelNameSettingViewModel();
            dialog.OnDialogOpened(new DialogParameters { { "channel_name", names }, { "devInfo", rel }, { "devmess", new DevMess() } });
            dialog.ChannelList.Single().Name = "Lectern";
            dialog.OKClick(null);

            Assert.Null(dialog.Message);
            Assert.Equal(3, names[255]["Lectern"].chanel_Idx);
            byte[] kept = null;
            for (int i = 0; i < 100 && !(_device.Kept.TryGetValue(CFunIndex.FUN_CHANNEL_NAME_SET, out kept) && Encoding.UTF8.GetString(kept).Contains("Lectern")); i++)
                Thread.Sleep(50);
            Assert.Contains("Lectern", Encoding.UTF8.GetString(kept));
        }
    }
}
