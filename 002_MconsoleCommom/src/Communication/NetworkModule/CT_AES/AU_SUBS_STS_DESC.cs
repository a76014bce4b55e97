/*
 * Carries the device and multicast status forms side by side, not overlapped, in 86 bytes; subType
 * holds a SUBS_TYPE code.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct AU_SUBS_STS_DESC
    {
        public SUBS_TYPE subType;
        public AU_SUBS_MDL_STS_DESC mdlSubStsDesc;  /* 设备订阅 */
        public AU_SUBS_MS_STS_DESC msSubStsDesc;    /* 组播订阅 */
    }
}
