using System.Linq;

namespace Mconsole.Commom.Helper
{
    public class PropertyChecker
    {
        /// <summary>
        /// True when one of obj's public bool properties is true; false for null.
        /// </summary>
        public static bool HasAnyBoolPropertyTrue<T>(T obj) where T : class
        {
            if (obj == null) return false;
            return obj.GetType().GetProperties()
                .Where(p => p.PropertyType == typeof(bool) && p.CanRead && p.GetIndexParameters().Length == 0)
                .Any(p => (bool)p.GetValue(obj));
        }
    }
}
