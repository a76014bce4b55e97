/*
 * Mconsole is explicitly 1 and Web follows as 2, so no member is 0.
 */
namespace Mconsole.Commom.Communication.Model;

public enum Enum_ReceiveType
{
	Mconsole = 1,
	Web
}
