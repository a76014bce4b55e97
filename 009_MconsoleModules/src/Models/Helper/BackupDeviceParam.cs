using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Params;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mconsole.Modules.Models.Helper
{
    /// <summary>
    /// The backup of a device by its guid, as the batch backup asks for it: the device's amplifier
    /// blocks, read from it, to a file and back to the device (AMPBackupWork), local and network
    /// devices alike.
    /// </summary>
    public class BackupDeviceParam : IBackupDeviceParam
    {
        /// <summary>The device's blocks are read from it first; the file is written once they have arrived.</summary>
        public Task<IResult> ExportWeb(string key, string path, List<string> parameters)
        {
            return Task.Run<IResult>(async () =>
            {
                DevMess mess = CSysMess.GetMessForGUID(key);
                if (!await AMPBackupWork.Read(mess, CSysMess.GetDevRelatedInfoForGUID(key))) return new OResult(ResultCode.OperationFailed, "导出失败");
                var done = AMPBackupWork.Export(mess, parameters, path);
                return new OResult(done.Item1 ? ResultCode.Success : ResultCode.OperationFailed, done.Item2);
            });
        }

        public Task<IResult> ImportWeb(string key, string path)
        {
            return Task.Run<IResult>(() =>
            {
                DevMess mess = CSysMess.GetMessForGUID(key);
                DevRelatedInfo rel = CSysMess.GetDevRelatedInfoForGUID(key);
                if (mess == null || rel == null) return new OResult(ResultCode.OperationFailed, "导入失败");
                var done = AMPBackupWork.Import(mess, rel, path);
                return new OResult(done.Item1 ? ResultCode.Success : ResultCode.OperationFailed, done.Item2);
            });
        }

        /// <summary>Every block the backup can hold.</summary>
        public async Task<OResult> ExportBackupParams(RelayParameters parameters)
        {
            return (OResult)await ExportWeb(parameters.SerialPort, parameters.Path, AMPBackupWork.BlockNames.ToList());
        }

        public async Task<OResult> ImportBackupParams(RelayParameters parameters)
        {
            return (OResult)await ImportWeb(parameters.SerialPort, parameters.Path);
        }

        public void Dispose()
        {
        }
    }
}
