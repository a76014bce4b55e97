using DevOperate;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The speaker preset dialog on the device the home screen builds: a preset made of the device's
    /// speaker blocks, written as a file and imported back, reaches the device stand-in on loopback.
    /// </summary>
    public class SpeakerPresetTests : HomeDeviceTest
    {
        readonly string _folder = Directory.CreateTempSubdirectory("spkpreset").FullName;
        readonly List<string> _shown = new List<string>();

        public SpeakerPresetTests()
        {
            // The speakers as their panels left them, and the preset name the device holds on Spk1.
            Mess.Gain_Spk_List["Spk1"].Gain.Value = -3;
            Mess.Gain_Spk_List["Spk2"].Gain.Value = -6.5f;
            Mess.Delay_Spk_List["Spk1"].Delay.Time = 1;
            Mess.Delay_Spk_List["Spk2"].Delay.Time = 2.5f;
            Mess.SPEAKER_PRESET_NAME_List["Spk1"].Spk_Preset_Name.Name = Encoding.UTF8.GetBytes("Office");
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>Opens the dialog, writes the device's two speakers as "Hall.amPreset" and lists it.</summary>
        private async Task<SpeakerPresetViewModel> WritePreset()
        {
            var dialog = new SpeakerPresetViewModel(new Dialogs(_shown), null, null, null);
            dialog.OnDialogOpened(new DialogParameters());
            dialog.CurrentFolderPath = _folder;
            foreach (var channel in dialog.ChannelStatus)
                dialog.SelectedItems.Add(channel);
            await Run(dialog, "Config", dialog.SelectedItems.ToList(), _folder, "Hall.amPreset", null);
            await Run(dialog, "PC_FileRefresh");
            dialog.WinSelectedItem = dialog.WinFileList.Single(x => x.Name == "Hall.amPreset");
            // The device's speakers change before the preset goes back.
            Mess.Gain_Spk_List["Spk2"].Gain.Value = 0;
            Mess.Delay_Spk_List["Spk2"].Delay.Time = 0;
            return dialog;
        }

        /// <summary>The body of a dialog command (its AsyncCommand raises WPF's requery, which can't run here).</summary>
        private static Task Run(SpeakerPresetViewModel dialog, string method, params object[] args)
            => (Task)typeof(SpeakerPresetViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, args);

        /// <summary>The name block the device last kept, as text (after its module index).</summary>
        private string KeptName()
        {
            byte[] name = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_SPEAKER_PRESET_NAME_SET, out name); i++)
                Thread.Sleep(50);
            return name == null ? null : Encoding.UTF8.GetString(name, 4, name.Length - 4);
        }

        [Fact]
        public void OpeningThePresetsShowsTheDevicesChannelsWithTheirNamesAndThePresetFiles()
        {
            // A preset file in the dialog's preset folder.
            string file = Path.Combine(Directory.CreateDirectory(SpeakerPresetViewModel.SpkPresetPath).FullName, $"Lobby{Guid.NewGuid():N}.amPreset");
            File.WriteAllText(file, "");
            var dialog = new SpeakerPresetViewModel(new Dialogs(_shown), null, null, null);
            List<string> changed = new List<string>();
            dialog.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            dialog.OnDialogOpened(new DialogParameters());
            File.Delete(file);

            // The view bound the lists before the dialog opened: it is told of each.
            Assert.Contains(nameof(dialog.ChannelStatus), changed);
            Assert.Contains(nameof(dialog.WinFileList), changed);
            Assert.Contains(nameof(dialog.DevPresetNum), changed);
            Assert.Equal(new[] { "Spk1", "Spk2" }, dialog.ChannelStatus.Select(x => x.ChannelName));
            Assert.Equal(new[] { "Office", "" }, dialog.ChannelStatus.Select(x => x.PresetName?.Trim('\0')));
            Assert.Equal("(0/2)", dialog.DevPresetNum);
            Assert.Contains(dialog.WinFileList, x => x.Name == Path.GetFileName(file));
        }

        [Fact]
        public async Task APresetWrittenAsAFileAndImportedBackReachesTheDevice()
        {
            SpeakerPresetViewModel dialog = await WritePreset();
            await Run(dialog, "ExecuteImportSpkToDev_Action");

            byte[] gain = null, delay = null;
            // Spk2's gain and delay blocks (module index 165, 184).
            for (int i = 0; i < 100 && !(_device.Blocks.TryGetValue((CFunIndex.FUN_GAIN_SET, 165), out gain) && BitConverter.ToSingle(gain, 4) == -6.5f && _device.Blocks.TryGetValue((CFunIndex.FUN_DELAY_SET, 184), out delay) && BitConverter.ToString(delay).Contains(BitConverter.ToString(BitConverter.GetBytes(2.5f)))); i++)
                Thread.Sleep(50);
            Assert.Equal(-6.5f, BitConverter.ToSingle(gain, 4));
            Assert.Contains(BitConverter.ToString(BitConverter.GetBytes(2.5f)), BitConverter.ToString(delay));
            Assert.Equal(-6.5f, CSysMess.CurMess.Gain_Spk_List["Spk2"].Gain.Value);
            // The preset's name is written to each of its channels on the device and shown there.
            Assert.Contains("Hall", KeptName());
            Assert.Equal(new[] { "Hall", "Hall" }, dialog.ChannelStatus.Select(x => x.PresetName));
        }

        [Fact]
        public void DeletingOnTheDeviceClearsTheChannelsNameThere()
        {
            var dialog = new SpeakerPresetViewModel(new Dialogs(_shown), null, null, null);
            dialog.OnDialogOpened(new DialogParameters());
            dialog.SelectedItems.Add(dialog.ChannelStatus[0]);
            dialog.DeleteSpkPreset.Execute();

            Assert.Equal("", KeptName()?.Trim('\0'));
            Assert.Equal("", dialog.ChannelStatus[0].PresetName);
        }

        [Fact]
        public async Task PresetFilesAreDeletedOnlyOnceTheSecondConfirmationIsAnsweredOK()
        {
            var answers = new Dialogs(_shown) { Question = ButtonResult.Cancel };
            var dialog = new SpeakerPresetViewModel(answers, null, null, null);
            dialog.OnDialogOpened(new DialogParameters());
            dialog.CurrentFolderPath = _folder;
            string file = Path.Combine(_folder, "Hall.amPreset");
            File.WriteAllText(file, "");
            await Run(dialog, "PC_FileRefresh");
            var listed = dialog.WinFileList.Where(x => x.Name == "Hall.amPreset").ToList();

            dialog.DeleteWinSpkPreset.Execute(listed);
            Assert.True(File.Exists(file));

            answers.Question = ButtonResult.OK;
            dialog.DeleteWinSpkPreset.Execute(listed);
            Assert.False(File.Exists(file));
        }

        /// <summary>Creates "Hall" (Spk2, password 1234) in the dialog, then imports it from the import dialog, the password answered with the given one.</summary>
        private void CreateAndImport(string password)
        {
            var dialog = new SpeakerPresetViewModel(new Dialogs(_shown) { Password = password }, null, null, null);
            dialog.OnDialogOpened(new DialogParameters());
            dialog.CurrentFolderPath = _folder;
            dialog.SelectedItems.Add(dialog.ChannelStatus[0]);
            dialog.CreateSpkPreset.Execute();
            // The dialog lists the folder again once the file is written.
            for (int i = 0; i < 100 && !dialog.WinFileList.ToList().Any(x => x.Name == "Hall.amPreset"); i++)
                Thread.Sleep(50);
            Mess.Gain_Spk_List["Spk2"].Gain.Value = 0;
            dialog.ImportSpkPreset.Execute("Win");
        }

        [Fact]
        public void APresetCreatedWithAPasswordImportsThroughTheImportDialogOnceThePasswordIsGiven()
        {
            CreateAndImport("1234");

            byte[] gain = null;
            for (int i = 0; i < 100 && !_device.Blocks.TryGetValue((CFunIndex.FUN_GAIN_SET, 165), out gain); i++)
                Thread.Sleep(50);
            Assert.Equal(-6.5f, BitConverter.ToSingle(gain, 4));
            Assert.Equal(new[] { "CreateSpkPresetView", "ImportSpkPresetView", "DialogConfirmView", "SpeakerPresetPassWordView" }, _shown.Take(4));
        }

        [Fact]
        public void AWrongPasswordKeepsThePresetFromTheDevice()
        {
            CreateAndImport("4321");

            Thread.Sleep(300);
            Assert.False(_device.Kept.ContainsKey(CFunIndex.FUN_GAIN_SET));
            Assert.Contains("SpeakerPresetPassWordView", _shown);
        }

        [Fact]
        public async Task TheDevicesPresetLockRefusesTheImport()
        {
            SpeakerPresetViewModel dialog = await WritePreset();
            CSysMess.CurMess.PresetLockParam = new ProPresetLockParam { PresetLockParam = new PresetLockParam { LockObject = 1 << (int)LockType.Output } };
            await Run(dialog, "ExecuteImportSpkToDev_Action");

            Thread.Sleep(300);
            Assert.False(_device.Kept.ContainsKey(CFunIndex.FUN_GAIN_SET));
            Assert.Equal(new[] { "DialogOnlyConfirmView" }, _shown);
        }

        class Dialogs : IDialogService
        {
            readonly List<string> _shown;
            /// <summary>What the user types into the password dialog.</summary>
            public string Password = "1234";
            /// <summary>The answer to a second confirmation (ValidateCancelView).</summary>
            public ButtonResult Question = ButtonResult.OK;
            public Dialogs(List<string> shown) => _shown = shown;
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            /// <summary>
            /// The create, import and password dialogs run for real, answered as a user would: Spk2
            /// ticked as "Hall" with password 1234, the import ticked as listed, the password given;
            /// a confirmation or question is answered OK.
            /// </summary>
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                _shown.Add(name);
                if (name == "DialogConfirmView" || name == "DialogOnlyMessageView" || name == "ValidateCancelView")
                    callback(new DialogResult(name == "ValidateCancelView" ? Question : ButtonResult.OK));
                else if (name == "CreateSpkPresetView")
                {
                    var create = new CreateSpkPresetViewModel();
                    create.RequestClose += callback;
                    create.OnDialogOpened(parameters);
                    foreach (var channel in create.SelectedItems)
                        channel.Checked = channel.ChannelName == "Spk2";
                    create.PresetName = "Hall";
                    create.PassWord = create.ConfirmPassWord = "1234";
                    create.SaveSpkPreset.Execute();
                }
                else if (name == "ImportSpkPresetView")
                {
                    var import = new ImportSpkPresetViewModel(null, this);
                    import.RequestClose += callback;
                    import.OnDialogOpened(parameters);
                    import.OKClick(null);
                }
                else if (name == "SpeakerPresetPassWordView")
                {
                    var password = new SpeakerPresetPassWordViewModel();
                    password.RequestClose += callback;
                    password.OnDialogOpened(parameters);
                    password.PassWord = Password;
                    if (password.IsOKEnabled)
                        password.OKClick(null);
                    else
                        password.CancelClick(null);
                }
            }
        }
    }
}
