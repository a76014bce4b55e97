/*
 * Marshalled struct for unmanaged interop: an 8-byte inline array, then 13 uints in declaration
 * order, 60 bytes in total, so adding, removing or reordering fields changes the layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES;

[Serializable]
public struct AUDIO_DESP
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public byte[] mdlID;

	public uint sampleRate;

	public uint encodeMode;

	public uint delay;

	public uint frameSamples;

	public uint sampleRateSupport;

	public uint encodeModeSupport;

	public uint minDelay;

	public uint maxDelay;

	public uint maxTxChannel;

	public uint maxRxChannel;

	public uint maxTxStream;

	public uint maxRxStream;

	public uint frameType;
}
