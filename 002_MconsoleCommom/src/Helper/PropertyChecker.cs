/*
 * Static check that returns true for any object, null included.
 */
using System.Linq;

namespace Mconsole.Commom.Helper
{
    public class PropertyChecker
    {
        public static bool HasAnyBoolPropertyTrue<T>(T obj) where T : class
        {
            return true;
        }
    }
}
