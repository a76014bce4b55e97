using Calvonia.Modules.Models;
using DevOperate;
using Mconsole.Modules.Models.Helper;
using Mconsole.Modules.ViewModels.Wins.AMP;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using TeltaRex.Helper;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The backup dialog the device menu's row opens, on the amplifier the home screen builds: its list,
    /// and the amplifier file its export writes from the blocks the device holds and its import sends back.
    /// </summary>
    public class BackupViewTests : HomeDeviceTest
    {
        readonly string _folder = Directory.CreateTempSubdirectory("backup").FullName;

        public BackupViewTests() : base("Rs485/AMP.json")
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>A step of the dialog after its file dialog; it ends in a WPF message box, which can't open on a host without WPF.</summary>
        private static async Task Run(BackupViewModel dialog, string method, string path)
        {
            try { await (Task)typeof(BackupViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { path }); }
            catch (FileNotFoundException) { }
        }

        [Fact]
        public async Task TheExportWritesTheBlocksTheDeviceHoldsAndTheImportSendsThemBack()
        {
            // The device holds a device gain of 42 dB.
            byte[] gain = BitConverter.GetBytes(42f).Concat(new byte[4]).ToArray();
            _device.Kept[CFunIndex.AMP_DEVICE_GAIN] = gain;
            var row = new DeviceMenuModel(CSysMess.CurDevRel, Enum_ConnectState.Online, "amp", "prj") { DevMess = Mess };
            var dialog = new BackupViewModel();
            List<string> changed = new List<string>();
            dialog.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            dialog.OnDialogOpened(new DialogParameters { { "DeviceInfo", row } });

            Assert.Contains(nameof(dialog.BackupList), changed);
            Assert.Equal(AMPBackupWork.BlockNames, dialog.BackupList.Single().Nodes.Select(n => n.ParamCode));

            // The export of the ticked group to "amp.json": its blocks' codes and the file's name, as
            // the export takes them from its file dialog.
            ((List<string>)typeof(BackupViewModel).GetField("selectedNodes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).AddRange(dialog.BackupList.Single().Nodes.Select(n => n.ParamCode));
            typeof(BackupViewModel).GetField("actname", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, "amp");
            await Run(dialog, "ExportWeb", _folder);
            string file = Path.Combine(_folder, "amp.json");
            Assert.Equal(42, AMPFileHelper.Info.Import(file).Dev_Gain.UpperLimit);

            // The file goes back to a device that has lost the gain.
            _device.Kept.Clear();
            await Run(dialog, "ImportWeb", file);
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.AMP_DEVICE_GAIN, out kept); i++)
                Thread.Sleep(50);
            Assert.Equal(gain, kept);
        }
    }
}
