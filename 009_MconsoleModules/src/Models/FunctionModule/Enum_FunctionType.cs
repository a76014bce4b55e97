/*
 * Function kind, with Mute as 0 and Phase as 1.
 */
namespace Mconsole.Modules.Models.FunctionModule
{
    public enum Enum_FunctionType
    {
        Mute = 0,
        Phase = 1,
    }
}
