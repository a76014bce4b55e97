/*
 * Pairs a 16-bit callback type code with a one-byte inline data array. Unlike most descriptors
 * here, it uses default packing rather than Pack = 1.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential), Serializable]
    public struct CALLBACK_DATA
    {
        public CALLBACK_DATA_TYPE type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] data;
    }
    /// <summary>
    /// The codes are 16-bit so they fit the ushort type field.
    /// </summary>
    public enum CALLBACK_DATA_TYPE : ushort
    {
        TYPE_MODULE_DISCOVER = 0x1002,

        TYPE_AUDIO_PARAM_QUERY = 0x1102,

        TYPE_TX_STREAM_QUERY = 0x1122,

        TYPE_SUBS_INFO_STS_QUERY = 0x1124,

        TYPE_PTP_QUERY = 0x1202,
    };
}
