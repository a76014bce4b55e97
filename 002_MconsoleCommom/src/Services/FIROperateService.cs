/*
 * Writes FIR filter parameters for one channel by building a FirparamService from the device info,
 * channel, parameters and coefficient data, then returning the frame queue it produces.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Mconsole.Commom.Services
{
    public partial class FIROperateService : IFIROperated
    {
        /// <summary>
        /// 写入FIR参数
        /// </summary>
        /// <param name="devInfo"></param>
        /// <param name="channel"></param>
        /// <param name="firParam"></param>
        /// <param name="fIRData"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Queue<DataFrame> WriteFirParam(DevRelatedInfo devInfo, string channel, FIRParam firParam, List<FIRDataSet> fIRData) {
            // A new FirparamService is created on each call, so no state carries over between
            // writes.
            FirparamService fs = new FirparamService(devInfo, channel, firParam, fIRData);
            return fs.WriteFirParam();
        }
    }
}
