using AppHelper;
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    public class ArrayFloat : ICloneable
    {
        /// <summary>
        /// The whole array takes one layout position, with each element laying out its own Value.
        /// </summary>
        [ByteData(1)]
        public ArrayFloatModel[] values { get; set; }
        /******************************************************************************/
        #region 深复制
        public object Clone()
        {
            return this.MemberwiseClone() as ArrayFloat;
        }
        #endregion
    }
}
