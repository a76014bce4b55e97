/*
 * Holds one uint selection at ByteData position 1; Clone returns a new Select carrying the same
 * value.
 */
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    public class Select:ICloneable
    {
        [ByteData(1)]
        public uint SelectValue { get; set; }

        public object Clone()
        {
           return new Select
            {
                SelectValue = this.SelectValue
            };
        }
    }
}
