using System;
using System.Linq;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Commom.ConfigHelper;
using Mconsole.Commom.DAL;
using Mconsole.Common;
using Calvonia.Modules.Models;
using Mconsole.Modules.Framework;
using Mconsole.Services;
using Prism.Regions;
using Mconsole.Modules.ViewModels;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device home screen built for a device from the function rows the start stores
    /// (Device\FunctionConfiguration.json): it becomes the current device, its bars and tiles
    /// come from its type's rows, a tile click asks for its panel, and the screen's lock follows
    /// the device's preset lock.
    /// </summary>
    [Collection("BaseDAL")]
    public class HomeTests : TempDatabaseTest
    {
        private readonly string _guid = Guid.NewGuid().ToString();
        private readonly DevMess _mess = new DevMess { PresetLockParam = new ProPresetLockParam { PresetLockParam = new PresetLockParam { LockObject = 1 << (int)LockType.Input } } };

        public HomeTests()
        {
            Dbase.ChkFunctionTable();
        }

        /// <summary>The home screen opened as the device menu opens it, with the selected device.</summary>
        private HomeViewModel OpenHome()
        {
            var home = new HomeViewModel();
            var device = new DeviceMenuModel(new DevRelatedInfo { guid = _guid, proid = 1 }, Enum_ConnectState.Online, "home", "prj") { DevMess = _mess };
            home.OnNavigatedTo(new NavigationContext(null, new Uri("HomeView", UriKind.Relative), new NavigationParameters { { "DeviceInfo", device } }));
            return home;
        }

        public override void Dispose()
        {
            CSysMess.RemoveGuidParam(_guid);
            CSysMess.CurMess = null;
            CSysMess.CurDevRel = null;
            base.Dispose();
        }

        [Fact]
        public async Task OpenedForADevice_MakesItCurrentWithItsBarsAndTiles()
        {
            var home = OpenHome();

            Assert.Same(_mess, CSysMess.CurMess);
            Assert.Equal(_guid, CSysMess.CurDevRel.guid);
            Assert.Equal(new[] { "IN", "OUT" }, home.FunctionList.Select(f => f.Key));
            var tile = Assert.Single(home.GreateProcessModel(MconsoleConfigHelper.Instance.GetDeviceProcesss(1).First(), _mess));
            Assert.Equal("IN|1", tile.Key);
            Assert.Equal(Enum_Channel_Type.In, tile.ViewModel.ChannelType);

            var asked = new TaskCompletionSource<MessageEventArgs>();
            Action<MessageEventArgs> handler = a => asked.TrySetResult(a);
            MessageEvents.MessageEvent += handler;
            try
            {
                tile.ViewModel.ClickCommand.Execute();
                var args = await asked.Task.WaitAsync(TimeSpan.FromSeconds(5));
                Assert.Equal(nameof(Mconsole.Modules.Views.DEQView), args.Param.GetType().Name.Replace("ProcessViewModel", "View"));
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
