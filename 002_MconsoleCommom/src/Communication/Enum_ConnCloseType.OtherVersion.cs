/*
 * Close type with None as the zero default, then Error and Initiative.
 */
namespace Mconsole.Commom.Communication;

public enum Enum_ConnCloseType
{
	None,
	Error,
	Initiative
}
