using Calvonia.Modules.Models;
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Modules.Models.Helper;
using Mconsole.Modules.ViewModels.Wins.Group;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TeltaRex.Helper;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The batch backup dialog over the device menu's rows.
    /// </summary>
    public class BatchBackupTests
    {
        [Fact]
        public async Task ABatchBackupExportsADeviceThatWasNeverOpened()
        {
            // A row of the device menu whose device was never opened on the home screen.
            var row = new DeviceMenuModel(new DevRelatedInfo { ip = "127.0.0.1", devname = "stand-in" }, Enum_ConnectState.Online, "home", "prj")
            {
                DevMess = new DevMess { Dev_Gain = new AMPTempLimit { UpperLimit = 42 } },
            };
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
                CSysMess.RemoveGuidParam(guid);
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
