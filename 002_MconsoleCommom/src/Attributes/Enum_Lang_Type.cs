/*
 * Names three states: None as the zero default, then Key (1) and Value (2).
 */
namespace Mconsole.Commom.Attributes
{
    public enum Enum_Lang_Type
    {
        None = 0,
        Key,
        Value
    }
}
