/*
 * Item kinds PEQ, HPF and LPF, numbered 0 to 2.
 */
namespace Mconsole.Modules.Views.Control
{
    public enum ItemType
    {
        PEQ = 0,
        HPF = 1,
        LPF = 2,
    }
}
