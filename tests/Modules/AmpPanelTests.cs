using DevOperate;
using DeviceStandIn;
using Mconsole.Commom;
using Mconsole.Commom.Params;
using DevOperate.Interfaces;
using Mconsole.Modules.Models.Helper;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.ViewModels.AL;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The amplifier's main gain and info panels and its backup against the device stand-in on loopback.
    /// </summary>
    public class AmpPanelTests : IDisposable
    {
        readonly StandInDevice _device = new StandInDevice();

        public AmpPanelTests()
        {
            _device.Start(0, 0, 0);
            DevOperateRelevantMethod.DevicePort = _device.TcpPort;
        }

        public void Dispose()
        {
            CSysMess.CurMess = null;
            CSysMess.GuidAndDevRel.Clear();
            CSysMess.GuidAndMess.Clear();
            DevOperateRelevantMethod.Instance.Dispose();
            _device.Dispose();
        }

        void Link(DevMess mess)
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance = new DevOperateRelevantMethod("127.0.0.1");
            link.StartTCP("127.0.0.1");
            Assert.NotNull(link.GetConnection("127.0.0.1").Result);
            DevRelatedInfo rel = new DevRelatedInfo { ip = "127.0.0.1", guid = "amp", proid = _device.ProductID, addr = _device.DevAddr };
            Dictionaries.curDevRelatedInfo["amp"] = rel;
            mess.DevGuid = "amp";
            Dictionaries.curDevMess = mess;
        }

        byte[] Kept(CFunIndex fun)
        {
            byte[] kept = null;
            for (int i = 0; i < 100 && !_device.Kept.TryGetValue(fun, out kept); i++)
                Thread.Sleep(50);
            return kept;
        }

        [Fact]
        public void TypedMainGainReachesTheDevice()
        {
            Link(new DevMess { MainGain = new ProGain { Gain = new Gain() } });

            ALMainGainViewModel panel = new ALMainGainViewModel();
            panel.GainValue.Gain.TextChangedCommand.Execute("-6.5");

            byte[] kept = Kept(CFunIndex.AMP_DEVICE_GAIN);
            Assert.NotNull(kept);
            Assert.Equal(-6.5f, BitConverter.ToSingle(kept, 0));
        }

        [Fact]
        public void LimitsReadFromTheDeviceGoBackChangedAsTheModeList()
        {
            byte[] list = new byte[40];
            list[0] = 2;
            list[20] = 1;
            list[21] = 1;
            _device.Kept[CFunIndex.AMP_V_I_P] = list;
            Link(new DevMess());

            AMPInfoViewModel panel = new AMPInfoViewModel();
            for (int i = 0; i < 100 && !panel.LimitVisible; i++)
                Thread.Sleep(50);
            Assert.Equal(2, panel.LimitList.Count);
            _device.Kept.TryRemove(CFunIndex.AMP_V_I_P, out _);
            panel.LimitList[1].AMP_V_I_P_Upper.Voltage_Upper = 70.5f;
            panel.LimitChangedCommand.Execute(panel.LimitList[1]);

            byte[] kept = Kept(CFunIndex.AMP_V_I_P);
            Assert.NotNull(kept);
            Assert.Equal(40, kept.Length);
            Assert.Equal(1, kept[20]);
            Assert.Equal(1, kept[21]);
            Assert.Equal(70.5f, BitConverter.ToSingle(kept, 28));
        }
        [Fact]
        public void BackupRestoresTheChosenBlocksOnly()
        {
            DevMess mess = new DevMess { AMPProtect = new AMPProtect { OnOff = 1 }, TemperatureStatus = new AMPProtect { OnOff = 1 } };
            Link(mess);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            Assert.True(AMPBackupWork.Export(mess, new List<string> { "AMPProtect" }, path).Item1);
            mess.AMPProtect = new AMPProtect();
            mess.TemperatureStatus = new AMPProtect { OnOff = 2 };

            File.WriteAllText(path + ".bad", "not a backup");
            Assert.False(AMPBackupWork.Import(mess, Dictionaries.curDevRelatedInfo["amp"], path + ".bad").Item1);
            File.Delete(path + ".bad");
            Assert.Equal(0, mess.AMPProtect.OnOff);

            Assert.True(AMPBackupWork.Import(mess, Dictionaries.curDevRelatedInfo["amp"], path).Item1);
            File.Delete(path);

            Assert.Equal(1, mess.AMPProtect.OnOff);
            Assert.Equal(2, mess.TemperatureStatus.OnOff);
            Assert.Equal(1, Kept(CFunIndex.AMP_PROTECT)[0]);
            Assert.False(_device.Kept.ContainsKey(CFunIndex.AMP_TEMP));
        }

        [Fact]
        public void BatchBackupRestoresTheDeviceByItsGuid()
        {
            // The device holds its protection switched on; the export reads it from there.
            _device.Kept[CFunIndex.AMP_PROTECT] = global::PeltaNix.Model.DataAnalysis.RawSerialize(new AMPProtect { OnOff = 1 });
            DevMess mess = new DevMess();
            Link(mess);
            CSysMess.GuidAndMess["amp"] = mess;
            BackupDeviceParam batch = new BackupDeviceParam();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak");
            Assert.Equal(ResultCode.Success, batch.ExportBackupParams(new RelayParameters { Path = path, SerialPort = "amp" }).Result.Code);
            mess.AMPProtect = new AMPProtect();
            _device.Kept.Clear();

            Assert.Equal(ResultCode.OperationFailed, batch.ImportBackupParams(new RelayParameters { Path = path, SerialPort = "other" }).Result.Code);
            Assert.Equal(ResultCode.Success, batch.ImportBackupParams(new RelayParameters { Path = path, SerialPort = "amp" }).Result.Code);
            File.Delete(path);

            Assert.Equal(1, mess.AMPProtect.OnOff);
            Assert.Equal(1, Kept(CFunIndex.AMP_PROTECT)[0]);
        }
    }
}
