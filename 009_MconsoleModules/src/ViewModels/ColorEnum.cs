/*
 * Color categories numbered from 1: Source, In, Out, Speak, Final and Route.
 */
namespace Mconsole.Modules.ViewModels
{
    public enum ColorEnum
    {
        Source = 1,
        In = 2,
        Out = 3,
        Speak = 4,
        Final = 5,
        Route = 6,
    }
}
