/*
 * Structs marshalled to and from unmanaged code with the default sequential layout, so the byte
 * layout is fixed by field order and by each inline array's SizeConst. Nested structs such as
 * NIC_CONFIG in MODULE and AU_MS_DESC in the subscription structs are laid out inline. Reordering
 * or resizing any field moves every offset after it.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES;

[Serializable]
public struct MODULE
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public byte[] mdlID;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public byte[] mdlName;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] mdlType;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] mdlFwVersion;

	public ushort transparentPort;

	public ushort res;

	/// <summary>
	/// NIC_CONFIG starts at offset 76, after 8+32+16+16 bytes of arrays and two ushorts, so a
	/// marshalled MODULE is 108 bytes.
	/// </summary>
	public NIC_CONFIG mdlNicConfig;
}
[Serializable]
public struct PTP_DESP
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public byte[] mdlID;

	public uint preferMaster;

	public uint delayReqUc;

	public uint portState;

	public uint clkFreqOffset;
}
[Serializable]
public struct AU_MS_DESC
{
	public byte despTyp;

	public byte chCnt;

	public ushort port;

	/// <summary>
	/// AU_MS_DESC is 12 bytes with no padding: two bytes, a ushort, then two uints.
	/// </summary>
	public uint ip;

	public uint ssrc;
}

public enum SUBS_TYPE : ushort
{
	TYPE_MULTICAST_SUBS = 2,
	/// <summary>
	/// This member is implicitly 3, one above TYPE_MULTICAST_SUBS.
	/// </summary>
	TYPE_MODULE_SUBS
}
[Serializable]
public struct AU_SUBS_MDL_DESC
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public byte[] sMdlName;

	public short sChNo;

	public short lChNo;
}

[Serializable]
public struct AU_SUBS_MS_DESC
{
	public AU_MS_DESC ms;

	public ushort sChNo;

	public ushort lChNo;

	public uint mediaClk0;
}
[Serializable]
public struct AU_SUBS_MDL_STS_DESC
{
	public AU_SUBS_MDL_DESC subMdl;

	public uint streamID;

	public int latencyUsAvg;

	public int latencyUsPeak;

	public int lateCnt;
}
[Serializable]
public struct AU_SUBS_MS_STS_DESC
{
	public AU_SUBS_MS_DESC subMs;

	public uint latencyUsAvg;

	public uint latencyUsPeak;

	public uint lateCnt;
}
[Serializable]
public struct AU_SUBS_STS_DESC
{
	/// <summary>
	/// Both status members are laid out inline one after the other, not overlapped: 2 bytes plus 2
	/// padding, 52, then 32, which makes 88 bytes.
	/// </summary>
	public SUBS_TYPE subType;

	public AU_SUBS_MDL_STS_DESC mdlSubStsDesc;

	public AU_SUBS_MS_STS_DESC msSubStsDesc;
}
[Serializable]
public struct AU_MS_CR8_DESC
{
	public AU_MS_DESC ms;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public short[] lChNo;
}

public enum CALLBACK_DATA_TYPE : ushort
{
	/// <summary>
	/// These explicit ushort codes are marshalled as they are in CALLBACK_DATA.type, so changing
	/// one changes the marshalled code.
	/// </summary>
	TYPE_MODULE_DISCOVER = 0x1002,
	TYPE_AUDIO_PARAM_QUERY = 0x1102,
	TYPE_TX_STREAM_QUERY = 0x1122,
	TYPE_SUBS_INFO_STS_QUERY = 0x1124,
	TYPE_PTP_QUERY = 0x1202
}
[Serializable]
public struct CALLBACK_DATA
{
	public CALLBACK_DATA_TYPE type;

	/// <summary>
	/// Only one byte is marshalled inline, after the 2-byte type.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
	public byte[] data;
}
[Serializable]
public struct GROUPING_DESP_HEAD
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public byte[] mdlID;

	public ushort mCnt;

	public ushort mNo;

	public ushort despNum;

	public ushort res;
}
