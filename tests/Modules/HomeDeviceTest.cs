using DevOperate;
using Calvonia.Modules.Models;
using Mconsole.Commom.ConfigHelper;
using Mconsole.Commom.DAL;
using Mconsole.Common;
using Mconsole.Modules.Framework;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Newtonsoft.Json;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// A panel test on the device the program builds: the shipped definition files of the DSP (or of
    /// the definition named) stored as the start stores them (in a data folder of the test's own), the
    /// device stand-in linked as the device menu links it, under the definition's product id, and the
    /// home screen opened for that record, which builds the device's blocks
    /// (<see cref="CSysMess.CurMess"/>). The bypass blocks hold a WPF type and are left out.
    /// </summary>
    public abstract class HomeDeviceTest : LinkedPanelTest
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), $"db_{Guid.NewGuid():N}");
        private readonly string _dataPath = BaseDAL.DataPath;
        protected readonly HomeViewModel _home = new HomeViewModel();

        /// <param name="definition">The definition file under Device/ (its module and parameter files beside it).</param>
        protected HomeDeviceTest(string definition = "Ethernet/DSP.json") : base(Definition(definition).proId)
        {
            Directory.CreateDirectory(_folder);
            BaseDAL.DataPath = _folder;
            Dbase.ChkFunctionTable();
            DeviceModel device = Definition(definition);
            string files = Path.GetDirectoryName(Path.Combine(AppContext.BaseDirectory, "Device", definition));
            foreach (string module in device.NotifyParamKey.Split('#', StringSplitOptions.RemoveEmptyEntries))
                BaseDAL.BatchInsert(BaseDAL.SystemDBName, JsonConvert.DeserializeObject<List<ModIndexModel>>(File.ReadAllText(Path.Combine(files, module))).Where(m => !m.module.EndsWith("Bypass")));
            if (!string.IsNullOrEmpty(device.ModelParamFiles))
                BaseDAL.BatchInsert(BaseDAL.SystemDBName, JsonConvert.DeserializeObject<List<ParamModel>>(File.ReadAllText(Path.Combine(files, device.ModelParamFiles))));
            CSysMess.ModuleMap.TryRemove(_device.ProductID, out _);
            CSysMess.ParamsMap.TryRemove(_device.ProductID, out _);
            CSysMess.CurDevRel.guid = Guid.NewGuid().ToString();
            var row = new DeviceMenuModel(CSysMess.CurDevRel, Enum_ConnectState.Online, "dsp", "prj");
            _home.OnNavigatedTo(new NavigationContext(null, new Uri("HomeView", UriKind.Relative), new NavigationParameters { { "DeviceInfo", row } }));
            Assert.NotNull(CSysMess.CurMess);
        }

        private static DeviceModel Definition(string definition) =>
            JsonConvert.DeserializeObject<DeviceModel>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Device", definition)));

        /// <summary>The device's blocks, as the home screen built them.</summary>
        protected static DevMess Mess => CSysMess.CurMess;

        /// <summary>
        /// The channel key a tile of the home screen hands its panel: the tile of the given view and
        /// key ("IN|2") is clicked and the panel it asks for is read off the program's message.
        /// </summary>
        protected string TileKey(string tileView, string tileKey)
        {
            ProcessViewModelBase tile = Tile(tileView, tileKey);
            ProcessViewModelBase asked = null;
            Action<MessageEventArgs> handler = a => asked ??= a.Param as ProcessViewModelBase;
            MessageEvents.MessageEvent += handler;
            try
            {
                tile.ClickCommand.Execute();
                for (int i = 0; i < 100 && asked == null; i++) System.Threading.Thread.Sleep(20);
            }
            finally
            {
                MessageEvents.MessageEvent -= handler;
            }
            Assert.NotNull(asked);
            return asked.PanelKey;
        }

        /// <summary>The tile of the given view and key ("IN|2") as the home screen builds it for the device.</summary>
        protected ProcessViewModelBase Tile(string tileView, string tileKey)
        {
            var rows = MconsoleConfigHelper.Instance.GetDeviceProcesss((int)_device.ProductID).Where(r => r.view_path == tileView);
            return rows.SelectMany(r => _home.GreateProcessModel(r, Mess)).First(t => t.Key == tileKey).ViewModel;
        }

        /// <summary>Waits up to 5 s for done.</summary>
        protected static bool Wait(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
                System.Threading.Thread.Sleep(50);
            return done();
        }

        /// <summary>What the stand-in keeps for the block, once it is the awaited one.</summary>
        protected byte[] Kept(CFunIndex fun, ProBase block, Func<byte[], bool> awaited)
        {
            byte[] kept = null;
            Assert.True(Wait(() => _device.Blocks.TryGetValue((fun, block.DevModule.Index), out kept) && awaited(kept)));
            return kept;
        }

        /// <summary>The frames of the function code the stand-in took, a moment after the last awaited one.</summary>
        protected int Frames(CFunIndex fun)
        {
            System.Threading.Thread.Sleep(300);
            return _device.SetCount.GetValueOrDefault(fun);
        }

        public override void Dispose()
        {
            CSysMess.RemoveGuidParam(CSysMess.CurDevRel.guid);
            CSysMess.ModuleMap.TryRemove(_device.ProductID, out _);
            CSysMess.ParamsMap.TryRemove(_device.ProductID, out _);
            base.Dispose();
            BaseDAL.DataPath = _dataPath;
            Directory.Delete(_folder, true);
        }
    }
}
