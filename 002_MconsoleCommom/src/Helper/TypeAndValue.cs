/*
 * Pairs a Type with an object value; both properties can be set freely.
 */
using System;

namespace Mconsole.Commom.Helper
{
    /// <summary>
    /// 键值对
    /// </summary>
    internal class TypeAndValue
    {
        public Type type { get; set; }

        public object value { get; set; }
    }
}
