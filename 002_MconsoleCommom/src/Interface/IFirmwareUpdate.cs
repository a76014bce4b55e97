/*
 * Firmware update contract. ReadUpdateFile takes a file path and returns an object plus a uint
 * through out. UpDate_Web runs asynchronously with an int progress reporter and a
 * CancellationToken named cts, and yields an IResult.
 */
using DevOperate.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Commom.Interface
{
    public  interface IFirmwareUpdate : IDisposable
    {
        /// <summary>
        /// 默认网络固件升级
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        Task<IResult> UpDate_Web(string filePath, string addressBase, string http, IProgress<int> progress, CancellationToken cts);
        /// <summary>
        /// 检验&解析固件用于升级时的带入参数
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        object ReadUpdateFile(string path, out uint proid);
    }
}
