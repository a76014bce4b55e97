/*
 * Plain value struct: a ushort Fc plus three single-byte fields.
 */
namespace Mconsole.Commom.Helper;

public struct Hlp
{
	public ushort Fc;

	public byte Type;

	public byte Slope;

	public byte Enable;
}
