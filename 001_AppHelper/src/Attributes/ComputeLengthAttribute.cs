/*
 * An attribute that carries one flag, fixed at construction and read through IsCompute.
 */
using System;

namespace AppHelper.Attributes
{
    public class ComputeLengthAttribute : Attribute
    {
        private bool _iscompute;
        public ComputeLengthAttribute(bool isCompute)
        {
            _iscompute = isCompute;
        }
        public bool IsCompute => this._iscompute;
    }
}
