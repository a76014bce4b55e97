/*
 * Builds the amplifier described by Rs485/AMP.json through HomeDeviceTest and drives
 * BatchBackupViewModel's private export and import steps by reflection, which skips its file
 * dialog. _device.Kept maps a function index to the payload the device holds for it. The test
 * exports the device gain to a .bak file and then restores it into a device that has lost it.
 */
using Calvonia.Modules.Models;
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Modules.Models.Helper;
using Mconsole.Modules.ViewModels.Wins.Group;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TeltaRex.Helper;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The batch backup dialog over a device menu row of the amplifier the home screen builds.
    /// </summary>
    public class BatchBackupTests : HomeDeviceTest
    {
        /// <summary>
        /// The amplifier definition from which HomeDeviceTest builds Mess and the current device.
        /// </summary>
        public BatchBackupTests() : base("Rs485/AMP.json")
        {
        }

        /// <summary>The dialog's step after its file dialog, for the ticked device.</summary>
        Task<IResult> Run(BatchBackupViewModel dialog, string step, string guid, string file) =>
            (Task<IResult>)typeof(BatchBackupViewModel).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { guid, file });

        [Fact]
        public async Task ABatchBackupExportsTheAmplifierBlocksTheDeviceHoldsAndItsRestoreSendsThemBack()
        {
            // The device holds a device gain of 42 dB.
            byte[] gain = BitConverter.GetBytes(42f).Concat(new byte[4]).ToArray();
            // The payload is 42f as four bytes followed by four zero bytes, eight bytes in all.
            _device.Kept[CFunIndex.AMP_DEVICE_GAIN] = gain;
            // A menu row for the current device, online, carrying the built Mess, as the dialog
            // receives it from the device menu.
            var row = new DeviceMenuModel(CSysMess.CurDevRel, Enum_ConnectState.Online, "amp", "prj") { DevMess = Mess };
            // Only BackupDeviceParam is given; the other services are not needed by the export and
            // import steps.
            var dialog = new BatchBackupViewModel(null, null, null, new BackupDeviceParam(), null, null, null);
            dialog.OnDialogOpened(new DialogParameters { { "group", new[] { row } } });
            // The guid of the one device node under the one group, which the steps use to find the
            // device.
            string guid = dialog.GroupNodes.Single().Children.Single().DeviceGuid;
            string file = Path.Combine(Directory.CreateTempSubdirectory("batchbackup").FullName, "stand-in_backup.bak");
            try
            {
                // The export reads the gain from the device and writes it into the file.
                IResult result = await Run(dialog, "ExportLocalBackup", guid, file);
                Assert.True(result.Success, result.Message);
                // Reading the file back gives 42 in Dev_Gain.UpperLimit.
                Assert.Equal(42, AMPFileHelper.Info.Import(file).Dev_Gain.UpperLimit);

                // The file restored into the device, which has lost the gain.
                _device.Kept.Clear();
                // An unknown guid makes the restore fail, not throw.
                Assert.False((await Run(dialog, "ImportLocalBackup", "no such device", file)).Success);
                result = await Run(dialog, "ImportLocalBackup", guid, file);
                Assert.True(result.Success, result.Message);
                byte[] kept = null;
                // Wait polls until the restored gain frame reaches the device.
                Assert.True(Wait(() => _device.Kept.TryGetValue(CFunIndex.AMP_DEVICE_GAIN, out kept)));
                // The device gets back the same eight bytes it held before the export.
                Assert.Equal(gain, kept);
            }
            finally
            {
                // Removes the temporary folder along with the backup file.
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
