/*
 * Value struct: uint Fc, float Gain and Q, and two byte fields.
 */
namespace Mconsole.Commom.Helper;

public struct Peq
{
	public uint Fc;

	public float Gain;

	public float Q;

	public byte Type;

	public byte Bypass;
}
