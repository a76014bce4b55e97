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
    /// The batch backup dialog over a device menu row of the device the home screen builds.
    /// </summary>
    public class BatchBackupTests : HomeDeviceTest
    {
        [Fact]
        public async Task ABatchBackupExportsTheAmplifierBlocksTheDeviceHolds()
        {
            // The device holds a device gain of 42 dB.
            _device.Kept[CFunIndex.AMP_DEVICE_GAIN] = BitConverter.GetBytes(42f).Concat(new byte[4]).ToArray();
            var row = new DeviceMenuModel(CSysMess.CurDevRel, Enum_ConnectState.Online, "dsp", "prj") { DevMess = Mess };
            var dialog = new BatchBackupViewModel(null, null, null, new BackupDeviceParam(), null, null, null);
            dialog.OnDialogOpened(new DialogParameters { { "group", new[] { row } } });
            string guid = dialog.GroupNodes.Single().Children.Single().DeviceGuid;
            string file = Path.Combine(Directory.CreateTempSubdirectory("batchbackup").FullName, "stand-in_backup.bak");
            try
            {
                // The export's step after its file dialog, for the ticked device.
                IResult result = await (Task<IResult>)typeof(BatchBackupViewModel).GetMethod("ExportLocalBackup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { guid, file });

                Assert.True(result.Success, result.Message);
                Assert.Equal(42, AMPFileHelper.Info.Import(file).Dev_Gain.UpperLimit);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
