/*
 * Three-state enum: None is 0, Key is 1, Value is 2.
 */
namespace Mconsole.Commom.Attributes;

public enum Enum_Lang_Type
{
	None,
	Key,
	Value
}
