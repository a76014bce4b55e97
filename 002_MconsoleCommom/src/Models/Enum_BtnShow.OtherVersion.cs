/*
 * Button-set choices; All is 0 and NULL is the last member, at 9.
 */
namespace Mconsole.Commom.Models;

public enum Enum_BtnShow
{
	All,
	Cancel,
	Yes,
	No,
	YesAndCancel,
	YesAnNo,
	OK,
	Close,
	OKAndClose,
	NULL
}
