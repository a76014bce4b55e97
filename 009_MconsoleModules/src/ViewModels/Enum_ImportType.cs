/*
 * Import kind, with Speaker as 0 and Target as 1.
 */
namespace Mconsole.Modules.ViewModels
{
    public enum Enum_ImportType
    {
        Speaker = 0,
        Target = 1,
    }
}
