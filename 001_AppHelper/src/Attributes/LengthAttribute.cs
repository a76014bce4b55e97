/*
 * An attribute for properties only, at most one per property and not inherited, carrying an int
 * length fixed at construction.
 */
using System;

namespace AppHelper.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class LengthAttribute : Attribute
    {
        private int _length;
        public LengthAttribute(int length)
        {
            _length = length;
        }
        public int Length => this._length;
    }
}
