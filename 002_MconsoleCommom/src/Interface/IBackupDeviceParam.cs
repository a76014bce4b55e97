/*
 * Backup contract for device parameters. Web import and export take a key and a path and return
 * IResult, while backup export and import use RelayParameters and return OResult.
 */
using DevOperate.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mconsole.Commom.Interface
{
    public interface IBackupDeviceParam : IDisposable
    {
        Task<IResult> ImportWeb(string key, string path);
        Task<IResult> ExportWeb(string key, string path, List<string> parameters);
        Task<OResult> ExportBackupParams(Params.RelayParameters parameters);
        Task<OResult> ImportBackupParams(Params.RelayParameters parameters);
    }
}
