/*
 * Checks the virtual device switches. The dialog lists the stored device types by DisplayOrder and
 * writes each row's switch into its type's VirtualEnable. The device menu builds one virtual row
 * for each type switched on. The second test drives the menu's SettingCommand through
 * VirtualDialog, which opens the real view model over the same store and lets a delegate flip the
 * first row before the callback runs. Both tests sit in the BaseDAL collection, so they run one
 * after another with the other tests there.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Interface;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The device menu's virtual device dialog lists the stored device types and stores each
    /// row's switch in its type (VirtualEnable); the menu shows a virtual row for each type on.
    /// </summary>
    [Collection("BaseDAL")]
    public class VirtualDeviceTests : TempDatabaseTest
    {
        [Fact]
        public void SwitchesAreStoredInTheDeviceTypes()
        {
            var dal = new DeviceListDAL();
            // Type 4 gets the lower DisplayOrder and starts switched on, so the list is out of
            // insert order and only partly on.
            BaseDAL.Insert(BaseDAL.DataDBName, "DeviceModel", new DeviceModel { proId = 3, devname = "A", DisplayOrder = 2 });
            BaseDAL.Insert(BaseDAL.DataDBName, "DeviceModel", new DeviceModel { proId = 4, devname = "B", DisplayOrder = 1, VirtualEnable = 1 });
            var vm = new VirtualDeviecViewModel(dal);
            vm.OnDialogOpened(new DialogParameters());

            // Rows follow DisplayOrder, not insert order: B (1) comes before A (2).
            Assert.Equal(new[] { "B", "A" }, vm.DeviceList.Select(p => p.Name));
            // Not all rows are on, because A is off.
            Assert.False(vm.IsAllEnable);

            vm.IsAllEnable = true;
            vm.AllCommand.Execute();
            // Turning all on writes 1 into type 3, the one that was off.
            Assert.Equal(1, Assert.Single(dal.GetData(3u)).VirtualEnable);

            vm.DeviceList[0].IsEnable = false;
            // Row 0 is B, so switching it off writes 0 into type 4 and clears IsAllEnable again.
            vm.IsEnableCommand.Execute(vm.DeviceList[0]);
            Assert.Equal(0, Assert.Single(dal.GetData(4u)).VirtualEnable);
            Assert.False(vm.IsAllEnable);
        }

        /// <summary>
        /// Opens the virtual device dialog over the store, lets the user switch its rows, closes it.
        /// </summary>
        class VirtualDialog : IDialogService
        {
            readonly DeviceListDAL _dal;
            /// <summary>
            /// The actions of the user on the open dialog, run between OnDialogOpened and the
            /// callback.
            /// </summary>
            readonly Action<VirtualDeviecViewModel> _user;
            public VirtualDialog(DeviceListDAL dal, Action<VirtualDeviecViewModel> user) { _dal = dal; _user = user; }
            /// <summary>
            /// Every overload lands in the three-argument ShowDialog, so the window name plays no
            /// part.
            /// </summary>
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                // A virtual row's connect ends at the licence refusal, shown in the tips dialog.
                if (name == "TipsView") return;
                // Any other dialog name fails the test.
                Assert.Equal("VirtualDeviecView", name);
                var vm = new VirtualDeviecViewModel(_dal);
                vm.OnDialogOpened(parameters);
                _user(vm);
                // The callback runs only after the delegate's switches are stored, so the menu
                // sees them on return.
                callback(new DialogResult());
            }
        }

        [Fact]
        public void TypesSwitchedOnHaveVirtualRowsInTheMenu()
        {
            var dal = new DeviceListDAL();
            // Type 3 has the lower DisplayOrder, so it is DeviceList[0], the row the delegate
            // switches; only it has a VirtualName.
            BaseDAL.Insert(BaseDAL.DataDBName, "DeviceModel", new DeviceModel { proId = 3, devname = "A", VirtualName = "Virtual A", DisplayOrder = 1 });
            BaseDAL.Insert(BaseDAL.DataDBName, "DeviceModel", new DeviceModel { proId = 4, devname = "B", DisplayOrder = 2 });
            var container = new UnityContainerExtension();
            // The menu resolves the device store from the container, so it reads the same rows the
            // dialog writes.
            container.RegisterInstance(typeof(IDataExecute<DeviceModel>), dal);
            // The delegate captures this variable, so changing it later decides what the next
            // SettingCommand stores.
            bool on = true;
            var menu = new DeviceMenuViewModel(container, new VirtualDialog(dal, vm => vm.DeviceList[0].IsEnable = on));
            try
            {
                menu.SettingCommand.Execute();
                var row = Assert.Single(menu.DeviceList);
                Assert.True(row.IsVirtualtDev);
                Assert.Equal(3u, row.DevRelated.proid);
                Assert.Equal("Virtual A", row.DevInfo_Name);

                // Its connect after the licence check: online, with no link.
                ((Task)typeof(DeviceMenuViewModel).GetMethod("ConnectDevice", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { row, false })).Wait(5000);
                Assert.Equal(ConnectState.Online, row.ConnectState);
                // A virtual row comes online without adding any client connection.
                Assert.Empty(DevOperateRelevantMethod.Instance.ClientConnectCollection);

                on = false;
                // With the switch now off, the rebuilt menu has no virtual row.
                menu.SettingCommand.Execute();
                Assert.Empty(menu.DeviceList);
            }
            finally
            {
                // The shared link instance is disposed in finally so later tests start without it.
                DevOperateRelevantMethod.Instance.Dispose();
            }
        }
    }
}
