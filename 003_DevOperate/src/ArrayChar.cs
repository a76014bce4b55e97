/*
 * Holds a fixed-length char array behind one ByteData-tagged property and copies that array on
 * Clone.
 */
using System;
using System.Diagnostics;
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    public class ArrayChar : ICloneable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private char[] _values;

        [ByteData(MSB2LSB: 1)]
        public char[] values
        {
            get { return _values; }
            set { _values = value; }
        }

        public ArrayChar(int arrayLength)
        {
            _values = new char[arrayLength];
        }


        public object Clone()
        {
            // The new instance's own array is thrown away and replaced by a copy of this one's, so
            // the clone shares no storage with the source; a null values throws here.
            return new ArrayChar(values.Length) { values = (char[])values.Clone() };
        }
    }
}
