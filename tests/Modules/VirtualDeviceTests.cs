using System;
using System.Linq;
using DevOperate;
using Mconsole.Commom.DAL;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device menu's virtual device dialog lists the stored device types and stores each
    /// row's switch in its type (VirtualEnable).
    /// </summary>
    [Collection("BaseDAL")]
    public class VirtualDeviceTests : TempDatabaseTest
    {
        [Fact]
        public void SwitchesAreStoredInTheDeviceTypes()
        {
            var dal = new DeviceListDAL();
            dal.Insert(new DeviceModel { proId = 3, devname = "A", DisplayOrder = 2 });
            dal.Insert(new DeviceModel { proId = 4, devname = "B", DisplayOrder = 1, VirtualEnable = 1 });
            var vm = new VirtualDeviecViewModel(dal);
            vm.OnDialogOpened(new DialogParameters());

            Assert.Equal(new[] { "B", "A" }, vm.DeviceList.Select(p => p.Name));
            Assert.False(vm.IsAllEnable);

            vm.IsAllEnable = true;
            vm.AllCommand.Execute();
            Assert.Equal(1, Assert.Single(dal.GetData(3u)).VirtualEnable);

            vm.DeviceList[0].IsEnable = false;
            vm.IsEnableCommand.Execute(vm.DeviceList[0]);
            Assert.Equal(0, Assert.Single(dal.GetData(4u)).VirtualEnable);
            Assert.False(vm.IsAllEnable);
        }
    }
}
