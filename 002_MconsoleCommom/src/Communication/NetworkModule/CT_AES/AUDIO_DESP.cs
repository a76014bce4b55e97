/*
 * Holds a device's audio settings and limits as a packed sequential struct of 60 bytes. It starts
 * with an 8-byte device ID, followed by thirteen unsigned 32-bit fields with no padding between
 * them.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct AUDIO_DESP
    {              /*  音频者参数描述符  */
        /// <summary>
        /// SizeConst 8 makes the marshaller copy exactly 8 bytes inline for mdlID.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] mdlID;                        /* 设备ID号 */
        public UInt32 sampleRate;                   //current sample rate
        public UInt32 encodeMode;
        public UInt32 delay;
        public UInt32 frameSamples;                 //frame length by samples
        public UInt32 sampleRateSupport;
        public UInt32 encodeModeSupport;
        public UInt32 minDelay;
        public UInt32 maxDelay;
        public UInt32 maxTxChannel;
        public UInt32 maxRxChannel;
        public UInt32 maxTxStream;
        public UInt32 maxRxStream;
        public UInt32 frameType;
    }
}
