using Calvonia.Controls.Crl;
using Calvonia.Modules;
using Calvonia.Modules.ViewModels;
using DevOperate;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using VerificationStandIn;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The FIR-based EQ preset files (.feq) of an input of the device the home screen builds, and a
    /// preset used on it, against the device stand-in.
    /// </summary>
    public class EQPresetsTests : HomeDeviceTest
    {
        /// <summary>Answers the name dialog with OK and the next name.</summary>
        class NameDialogs : IDialogService
        {
            /// <summary>
            /// Each dialog call dequeues one name, so a test enqueues exactly one before every save
            /// or rename; an empty queue makes Dequeue throw.
            /// </summary>
            public Queue<string> Names { get; } = new Queue<string>();
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                // Any other dialog the view model opens fails the test here.
                Assert.Equal("EQPresetsRenameWindow", name);
                callback(new DialogResult(ButtonResult.OK, new DialogParameters { { "Material", Names.Dequeue() } }));
            }
        }

        /// <summary>
        /// Kept so Dispose can switch back, because the constructor makes _dir the current
        /// directory for the whole test.
        /// </summary>
        readonly string _home = Directory.GetCurrentDirectory();
        readonly string _dir = Path.Combine(Path.GetTempPath(), "feq-" + Guid.NewGuid().ToString("N"));
        readonly NameDialogs _dialogs = new NameDialogs();
        /// <summary>
        /// Kept so Dispose can undo the always-yes answer the delete step installs.
        /// </summary>
        readonly Func<string, string, bool> _ask = Messagebox.Answer;
        readonly EQPresetsViewModel _vm;

        public EQPresetsTests()
        {
            Directory.CreateDirectory(_dir);
            // Set before the view model is made, so it finds its files in the throwaway folder.
            Directory.SetCurrentDirectory(_dir);
            _vm = new EQPresetsViewModel(_dialogs, new EventAggregator(), new Mconsole.Commom.Services.EQPresetSevice(), new CustomerVerifyStandIn());
            // The device with its input channel, as the dialog's "Model" hands it in (the channel label it then shows is WPF).
            Mess.ChannelID = (int)Enum_Channel_Type.In;
            _vm.DevMess = Mess;
            // WriteAllLines creates no folders, so the Preset folder already exists once the view
            // model is built.
            File.WriteAllLines(Preset("Flat.feq"), new[] { "0.75", "0.125" });
            _vm.SelectedItem = new ColorItem { Text = "Flat.feq" };
        }

        public override void Dispose()
        {
            Directory.SetCurrentDirectory(_home);
            Directory.Delete(_dir, true);
            Messagebox.Answer = _ask;
            base.Dispose();
        }

        string Preset(string name) => Path.Combine(_dir, "Preset", name);

        [Fact]
        public void PresetFileIsSavedAfterAUseRenamedAndDeleted()
        {
            // Saved after a preset is used, the file holds the coefficients the channel was given.
            _vm.UseCommand.Execute();
            _dialogs.Names.Enqueue("Warm.feq");
            _vm.SaveCommand.Execute();
            // The third value read is 0, past the two coefficients Flat.feq gave the channel.
            Assert.Equal(new[] { 0.75f, 0.125f, 0f }, MathCommon.ReadPreset(Preset("Warm.feq")).Take(3));
            // No file appears under the default name Eq1.feq, so the file takes the name the
            // dialog returned.
            Assert.False(File.Exists(Preset("Eq1.feq")));
            // Saved again under the same name, it replaces that file.
            _dialogs.Names.Enqueue("Warm.feq");
            _vm.SaveCommand.Execute();
            Assert.False(File.Exists(Preset("Eq1.feq")));

            // Assert.Single also proves the repeated save left one Warm.feq entry, not two.
            _vm.SelectedItem = Assert.Single(_vm.Preset, p => p.Text == "Warm.feq");
            _dialogs.Names.Enqueue("Cool.feq");
            _vm.ReNameCommand.Execute();
            Assert.False(File.Exists(Preset("Warm.feq")));
            Assert.Contains(_vm.Preset, p => p.Text == "Cool.feq");

            // Delete asks for confirmation through Messagebox.Answer, answered yes here.
            Messagebox.Answer = (text, caption) => true;
            _vm.SelectedItem = _vm.Preset.Single(p => p.Text == "Cool.feq");
            _vm.DeleteCommand.Execute();
            Assert.False(File.Exists(Preset("Cool.feq")));
            Assert.DoesNotContain(_vm.Preset, p => p.Text == "Cool.feq");
        }

        [Fact]
        public void UsedPresetSendsItsCoefficientsThenTheSettingToTheDevice()
        {
            _vm.UseCommand.Execute();

            byte[] param = null;
            // Polls for up to 5 s, which is 100 rounds of 50 ms.
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(CFunIndex.FUN_FIR_PARAM_SET, out param); i++)
                Thread.Sleep(50);
            Assert.NotNull(param);
            // Byte 1 of the setting block names the channel type.
            Assert.Equal((byte)Enum_Channel_Type.In, param[1]);
            // Read without waiting, because the coefficient block is sent before the setting
            // block.
            byte[] data = _device.Kept[CFunIndex.FUN_FIR_DATA_SET];
            // The coefficients follow a 4-byte lead as 32-bit floats, at offsets 4 and 8.
            Assert.Equal(0.75f, BitConverter.ToSingle(data, 4));
            Assert.Equal(0.125f, BitConverter.ToSingle(data, 8));
        }
    }
}
