/*
 * Holds an empty internal class with no members or behaviour.
 */
namespace Mconsole.Commom.Communication.CommManage
{
    internal class Demo
    {
    }
}
