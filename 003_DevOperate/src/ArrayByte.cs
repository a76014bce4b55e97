/*
 * Wraps an ArrayByteModel array as one ByteData field.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace DevOperate
{
    public class ArrayByte : ICloneable
    {
        [ByteData(1)]
        public ArrayByteModel[] values { get; set; }
        /******************************************************************************/
        #region 深复制
        public object Clone()
        {
            ArrayByte copy = this.MemberwiseClone() as ArrayByte;
            // A JSON round trip builds new items with the same public property values; a null
            // array serializes to null and comes back null.
            copy.values = JsonConvert.DeserializeObject<ArrayByteModel[]>(JsonConvert.SerializeObject(this.values));
            return copy;
        }
        #endregion
    }
}
