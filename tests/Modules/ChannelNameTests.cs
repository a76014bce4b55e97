/*
 * Rename opens ChannelNameSettingViewModel with a names map whose key 255 holds the "All" group,
 * along with the current device and Mess. It then types new names into rows and presses OK. The
 * map holds a copy of Mess.In_ChannelNames, so the dialog's re-keying can be checked on the copy.
 * The blocks inside it are the same objects as in Mess. Frames counts all frames since the test
 * began.
 */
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
        public void ARenameSendsTheRenamedChannelOnceAndDropsItsOldKey_ASwapSendsBoth()
        {
            // A new dictionary over the same name blocks, so that keys can move without touching
            // Mess.In_ChannelNames.
            var names = new Dictionary<byte, Dictionary<string, ProChanel_Name_Set>> { [255] = new Dictionary<string, ProChanel_Name_Set>(Mess.In_ChannelNames) };
            ProChanel_Name_Set in1 = Mess.In_ChannelNames["In1"], in2 = Mess.In_ChannelNames["In2"];

            ChannelNameSettingViewModel dialog = Rename(names, ("In1", "Lectern"));

            // A null Message means the dialog reported no error.
            Assert.Null(dialog.Message);
            // The key In1 is replaced by Lectern.
            Assert.Equal(new[] { "In2", "Lectern" }, names[255].Keys.OrderBy(k => k));
            // Lectern holds In1's block, identified by its channel index.
            Assert.Equal(in1.chanel_Idx, names[255]["Lectern"].chanel_Idx);
            // The frame carries the new name as UTF-8 text.
            Assert.Contains("Lectern", Encoding.UTF8.GetString(Kept(CFunIndex.FUN_CHANNEL_NAME_SET, in1, k => true)));
            // Only the renamed channel is sent; In2 is not.
            Assert.Equal(1, Frames(CFunIndex.FUN_CHANNEL_NAME_SET));

            // A swap in one OK: Lectern becomes In2 and In2 becomes Lectern.
            dialog = Rename(names, ("Lectern", "In2"), ("In2", "Lectern"));

            Assert.Null(dialog.Message);
            // The set of keys is unchanged, but the blocks behind them have changed places.
            Assert.Equal(new[] { "In2", "Lectern" }, names[255].Keys.OrderBy(k => k));
            Assert.Equal(in1.chanel_Idx, names[255]["In2"].chanel_Idx);
            // In1's earlier payload still held Lectern, so the test waits for the one without it.
            Assert.Contains("In2", Encoding.UTF8.GetString(Kept(CFunIndex.FUN_CHANNEL_NAME_SET, in1, k => !Encoding.UTF8.GetString(k).Contains("Lectern"))));
            Assert.Contains("Lectern", Encoding.UTF8.GetString(Kept(CFunIndex.FUN_CHANNEL_NAME_SET, in2, k => true)));
            // One frame from the first rename plus two from the swap gives 3.
            Assert.Equal(3, Frames(CFunIndex.FUN_CHANNEL_NAME_SET));
        }

        [Fact]
        public void ANameLongerThanTheBlockIsSentCutToItsTwentyTwoBytes()
        {
            var names = new Dictionary<byte, Dictionary<string, ProChanel_Name_Set>> { [255] = new Dictionary<string, ProChanel_Name_Set>(Mess.In_ChannelNames) };
            ProChanel_Name_Set in1 = Mess.In_ChannelNames["In1"];

            // "Lectern microphone left" is 23 bytes in UTF-8.
            ChannelNameSettingViewModel dialog = Rename(names, ("In1", "Lectern microphone left"));

            Assert.Null(dialog.Message);
            // The block takes 22 bytes, so the sent name ends at "lef".
            Assert.Contains("Lectern microphone lef", Encoding.UTF8.GetString(Kept(CFunIndex.FUN_CHANNEL_NAME_SET, in1, k => true)));
        }

        /// <summary>
        /// Applies the renames as (From, To) pairs to rows found by their current Channel, then
        /// presses OK. It returns the dialog so the caller can read its Message.
        /// </summary>
        private static ChannelNameSettingViewModel Rename(Dictionary<byte, Dictionary<string, ProChanel_Name_Set>> names, params (string From, string To)[] renames)
        {
            ChannelNameSettingViewModel dialog = new ChannelNameSettingViewModel();
            dialog.OnDialogOpened(new DialogParameters { { "channel_name", names }, { "devInfo", CSysMess.CurDevRel }, { "devmess", Mess } });
            foreach (var (from, to) in renames)
                dialog.ChannelList.Single(r => r.Channel == from).Name = to;
            // OK is pressed with null parameters.
            dialog.OKClick(null);
            return dialog;
        }
    }
}
