using Calvonia.Modules.Models;
using DevOperate;
using DeviceStandIn;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The channel copy dialog over two devices opened from the device menu, each on its own
    /// stand-in: the home's device (linked as 127.0.0.1), then a second one (127.1), the current one,
    /// so the source. The target choice and OK end in a WPF message box (XMessageBox), which can't
    /// load here: the target choice runs up to it (listing the source's channels), and OK's copy
    /// (DataCopy) is run with what OK hands it.
    /// </summary>
    public class ChannelCopyTests : HomeDeviceTest
    {
        readonly StandInDevice _second = new StandInDevice();
        readonly string _target;
        readonly ChannelCopyViewModel _dialog = new ChannelCopyViewModel(null);
        readonly List<string> _changed = new List<string>();

        public ChannelCopyTests()
        {
            _target = CSysMess.CurDevRel.guid;
            _second.ProductID = _device.ProductID;
            _second.Start(0, 0, 0);
            DevOperateRelevantMethod.DevicePort = _second.TcpPort;
            Assert.NotNull(DevOperateRelevantMethod.Instance.GetConnection("127.1").Result);
            DevRelatedInfo rel = new DevRelatedInfo { ip = "127.1", guid = Guid.NewGuid().ToString(), proid = _second.ProductID, addr = _second.DevAddr, devname = "DSP B" };
            var row = new DeviceMenuModel(rel, Enum_ConnectState.Online, "home", "prj");
            new HomeViewModel().OnNavigatedTo(new NavigationContext(null, new Uri("HomeView", UriKind.Relative), new NavigationParameters { { "DeviceInfo", row } }));
            _dialog.PropertyChanged += (s, e) => _changed.Add(e.PropertyName);
            _dialog.OnDialogOpened(new DialogParameters());
        }

        public override void Dispose()
        {
            CSysMess.RemoveGuidParam(_target);
            base.Dispose();
            _second.Dispose();
        }

        /// <summary>The current device (the second) chosen as the source.</summary>
        void ChooseSource()
        {
            _dialog.SourceDevice = _dialog.SourceDeviceList.Single(d => d.ProName == "DSP B");
            _dialog.SourceDeviceCommand.Execute();
        }

        [Fact]
        public void OpenedItListsTheOpenedDevicesAndOffersTheOthersAsTargets()
        {
            Assert.Contains(nameof(_dialog.SourceDeviceList), _changed);
            Assert.Contains(nameof(_dialog.TargetDeviceList), _changed);
            Assert.Contains(nameof(_dialog.ChannelTypeList), _changed);
            Assert.Equal(2, _dialog.SourceDeviceList.Count);
            Assert.All(_dialog.SourceDeviceList, d => Assert.NotNull(d.DeviceInfo.DeviceObject));

            ChooseSource();
            Assert.Equal(_target, Assert.Single(_dialog.TargetDeviceList).Value);
        }

        [Fact]
        public void ASecondDeviceSetIsTheOneLeftOutOfTheTargets()
        {
            DeviceInfo.DeviceInfo_2 = _dialog.SourceDeviceList.Single(d => d.ProName == "DSP B").DeviceInfo;
            try { ChooseSource(); }
            finally { DeviceInfo.DeviceInfo_2 = null; }
            Assert.Equal(_target, Assert.Single(_dialog.TargetDeviceList).Value);
        }

        [Fact]
        public void ACopySendsTheSourceChannelToTheTargetOnly()
        {
            ChooseSource();
            _dialog.TargetDevice = _dialog.TargetDeviceList.Single();
            // The target's channel list ends in a WPF message box, which a host without WPF can't load.
            try { _dialog.TargetDeviceCommand.Execute(); }
            catch (FileNotFoundException) { }
            var source = _dialog.SourceChannel;
            Assert.Equal("Input1", source.ProName);

            // The source's In1 at -7 dB, copied into the target's Input2.
            DevMess from = (DevMess)_dialog.SourceDevice.DeviceInfo.DeviceObject, to = (DevMess)_dialog.TargetDevice.DeviceInfo.DeviceObject;
            from.Gain_In_List["In1"].Gain.Value = -7;
            string input2 = _dialog.TargetDevice.DeviceInfo.Channels.Single(c => c.Name == "Input2").Id.ToString();
            // The parameters offered are the source's modules (their check boxes are WPF-bound), the
            // AGC's left unticked (its block holds a WPF type).
            List<string> modules = AppDev.GetParamModels(_dialog.SourceDevice.DeviceInfo.guid).Select(p => p.Name).Where(m => m != "AGC").ToList();
            typeof(ChannelCopyViewModel).GetMethod("DataCopy", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_dialog, new object[]
            {
                from, to, _dialog.SourceDevice.DeviceInfo, source.Value, new List<string> { input2 }, modules, Enum_Channel_Type.NETWORK_IV,
            });

            Kept(CFunIndex.FUN_GAIN_SET, to.Gain_In_List["In2"], k => BitConverter.ToSingle(k, 4) == -7);
            Assert.Equal(1, Frames(CFunIndex.FUN_GAIN_SET));
            Assert.Empty(_second.SetCount);
        }
    }
}
