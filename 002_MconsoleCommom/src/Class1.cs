/*
 * Declares an empty public class that has no members, fields or behavior.
 */
using System.Windows;

namespace Mconsole.Commom
{
    public class Class1
    {
    }
}
