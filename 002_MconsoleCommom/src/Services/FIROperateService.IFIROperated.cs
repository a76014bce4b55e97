/*
 * Explicit IFIROperated implementation that rejects a null or empty FIR data list and otherwise
 * hands the write to FIROperate_MTT.MulWriteFir, returning its queue of frames.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Util;

using System;
using System.Collections.Generic;

using System.Linq;

namespace  Mconsole.Commom.Services
{
    public partial class FIROperateService : IFIROperated
    {
       

        Queue<DataFrame> IFIROperated.WriteFirParam(DevRelatedInfo devInfo, string channel,  FIRParam firParam, List<FIRDataSet> fIRData)
        {
            if (fIRData == null || fIRData.Count <= 0) throw new Exception(DevOperate.ErrorCode.FIRData_IsNull.ToString());
            return FIROperate_MTT.MulWriteFir(devInfo,channel, firParam, fIRData);
        }

    }
}
