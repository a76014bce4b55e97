/*
 * Wraps an ArrayFloatModel array as one ByteData field, exposes the items by position and
 * deep-copies them.
 */
using AppHelper;
using AppHelper.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevOperate
{
    public class ArrayFloat : ICloneable
    {
        /// <summary>
        /// The ItemsDict property after values builds a new dictionary on every read, keyed by
        /// zero-based index as text: three items give keys "0", "1" and "2", and a null array gives
        /// an empty dictionary.
        /// </summary>
        [ByteData(1)]
        public ArrayFloatModel[] values { get; set; }

        /// <summary>
        /// 各项按序号(0 起)为键
        /// </summary>
        public Dictionary<string, ArrayFloatModel> ItemsDict => (values ?? new ArrayFloatModel[0]).Select((v, i) => new { v, i }).ToDictionary(x => x.i.ToString(), x => x.v);
        /******************************************************************************/
        #region 深复制
        public object Clone()
        {
            var copy = this.MemberwiseClone() as ArrayFloat;
            if (values != null)
            {
                copy.values = (ArrayFloatModel[])values.Clone();
                for (int i = 0; i < copy.values.Length; i++)
                {
                    // Null entries fail the pattern test and stay null; each other item is
                    // replaced by its own clone.
                    if ((object)copy.values[i] is ICloneable item)
                        copy.values[i] = (ArrayFloatModel)item.Clone();
                }
            }
            return copy;
        }
        #endregion
    }
}
