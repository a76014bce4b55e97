using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Commom.ConfigHelper;
using Mconsole.Commom.DAL;
using Mconsole.Common;
using Calvonia.Modules.Models;
using Mconsole.Modules.Framework;
using Mconsole.Modules.Fun;
using Mconsole.Services;
using Newtonsoft.Json;
using Prism.Regions;
using Mconsole.Modules.ViewModels;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device home screen built for a device from the function rows the start stores
    /// (Device\FunctionConfiguration.json) and the device's module rows (DSP_Module.json): it
    /// becomes the current device, its bars and every channel's tiles come from its type's rows,
    /// a tile click asks for its panel on the tile's channel, and the screen's lock follows the
    /// device's preset lock.
    /// </summary>
    [Collection("BaseDAL")]
    public class HomeTests : TempDatabaseTest
    {
        /// <summary>The product id the DSP reports in its information reply (the stand-in's).</summary>
        private const uint DspId = 0x00A10001;
        private readonly string _guid = Guid.NewGuid().ToString();
        private readonly DevMess _mess = new DevMess { PresetLockParam = new ProPresetLockParam { PresetLockParam = new PresetLockParam { LockObject = 1 << (int)LockType.Input } } };

        public HomeTests()
        {
            Dbase.ChkFunctionTable();
            string folder = Path.Combine(AppContext.BaseDirectory, "Device", "Ethernet");
            // The DSP's module rows as the start stores them (but the bypass blocks, which hold a WPF type).
            BaseDAL.BatchInsert(BaseDAL.SystemDBName, JsonConvert.DeserializeObject<List<ModIndexModel>>(File.ReadAllText(Path.Combine(folder, "DSP_Module.json"))).Where(m => !m.module.EndsWith("Bypass")));
            BaseDAL.BatchInsert(BaseDAL.SystemDBName, JsonConvert.DeserializeObject<List<ParamModel>>(File.ReadAllText(Path.Combine(folder, "DSP_Param.json"))));
            CSysMess.ModuleMap.TryRemove(DspId, out _);
            CSysMess.ParamsMap.TryRemove(DspId, out _);
        }

        /// <summary>
        /// The home screen opened as the device menu opens it, with the selected device, whose
        /// record holds the product id its information reply gave.
        /// </summary>
        private HomeViewModel OpenHome(List<string> changed = null)
        {
            var home = new HomeViewModel();
            home.PropertyChanged += (s, e) => changed?.Add(e.PropertyName);
            var device = new DeviceMenuModel(new DevRelatedInfo { guid = _guid }, Enum_ConnectState.Online, "home", "prj") { DevMess = _mess };
            device.DevRelated.proid = DspId;
            home.OnNavigatedTo(new NavigationContext(null, new Uri("HomeView", UriKind.Relative), new NavigationParameters { { "DeviceInfo", device } }));
            return home;
        }

        public override void Dispose()
        {
            CSysMess.RemoveGuidParam(_guid);
            CSysMess.CurMess = null;
            CSysMess.CurDevRel = null;
            CSysMess.ModuleMap.TryRemove(DspId, out _);
            CSysMess.ParamsMap.TryRemove(DspId, out _);
            base.Dispose();
        }

        [Fact]
        public void OpenedForADevice_ShowsItsBarsAndTheTilesOfEveryChannel()
        {
            var changed = new List<string>();
            var home = OpenHome(changed);

            Assert.Same(_mess, CSysMess.CurMess);
            Assert.Equal(_guid, CSysMess.CurDevRel.guid);
            Assert.Contains(nameof(home.FunctionList), changed);
            Assert.Equal(new[] { "IN", "OUT" }, home.FunctionList.Select(f => f.Key));
            home.FuncCommand.Execute("OUT");
            Assert.Contains(nameof(home.View), changed);
            Assert.Equal(nameof(Mconsole.Modules.Views.OutPutView), home.View.ViewName);
            // A channel of each tile of the rows, in order; the output bar's panel opens on the first output.
            var rows = MconsoleConfigHelper.Instance.GetDeviceProcesss((int)DspId).ToList();
            Assert.Equal(rows.SelectMany(r => Enumerable.Range(1, r.Process_count).Select(n => r.process_name + n)), Mconsole.Modules.Fun.Global.keylist);
            Assert.Equal("Out1", DataHandle.GetOutputKey(Mconsole.Modules.Fun.Global.keylist, Enum_Channel_Type.Out));
            // The output gain row's tiles (a row of tiles, ProcessListModel, holds WPF types), each on its channel's gain.
            var gains = home.GreateProcessModel(rows.Single(r => r.view_path == "GainProcessView" && r.process_name == "Out"), _mess);
            Assert.Equal(new[] { "OUT|1", "OUT|2" }, gains.Select(t => t.Key));
            Assert.Equal(new[] { _mess.Gain_Out_List["Out1"], _mess.Gain_Out_List["Out2"] }, gains.Select(t => ((GainProcessViewModel)t.ViewModel).Models));
        }

        [Fact]
        public async Task TileOfChannelTwo_OpensItsPanelOnChannelTwo()
        {
            var home = OpenHome();
            var row = MconsoleConfigHelper.Instance.GetDeviceProcesss((int)DspId).Single(r => r.view_path == "InputPowerProcessView");
            var tile = home.GreateProcessModel(row, _mess).Single(t => t.Key == "IN|2").ViewModel;

            var asked = new TaskCompletionSource<MessageEventArgs>();
            Action<MessageEventArgs> handler = a => asked.TrySetResult(a);
            MessageEvents.MessageEvent += handler;
            try
            {
                tile.ClickCommand.Execute();
                var args = await asked.Task.WaitAsync(TimeSpan.FromSeconds(5));
                var asking = Assert.IsAssignableFrom<ProcessViewModelBase>(args.Param);
                Assert.Equal(nameof(Mconsole.Modules.Views.InputPowerView), asking.PanelName);
                // The phantom power panel's view model, as InputPowerView makes it for the key handed to it.
                var panel = new Calvonia.Modules.ViewModels.InputPowerViewModel(asking.PanelKey);
                Assert.Equal("In2", panel.SelectModel.Channal);
                Assert.Same(_mess.PowerList["In2"], panel.SelectModel.PhantomPower);
            }
            finally
            {
                MessageEvents.MessageEvent -= handler;
            }
        }

        [Fact]
        public void SelectedBar_LockFollowsThePresetLockOfItsChannelType()
        {
            var home = OpenHome();

            home.FuncCommand.Execute("IN");
            Assert.True(home.Lock);
            home.FuncCommand.Execute("OUT");
            Assert.False(home.Lock);
        }
    }
}
