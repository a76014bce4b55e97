/*
 * Marshalled network settings embedded in MODULE: five uints, four single bytes, then 6- and
 * 2-byte inline arrays, 32 bytes in all, in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES;

[Serializable]
public struct NIC_CONFIG
{
	public uint ip;

	public uint gw;

	public uint sm;

	public uint dns;

	public uint dns1;

	public byte dhcpF;

	public byte nicWorkMode;

	public byte nicSupportMode;

	public byte nicNo;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
	public byte[] mac;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public byte[] res;
}
