/*
 * Adds a notifying Value, tagged with ByteData and Link(Enum_LinkParam.Impedance), and a plain
 * OldValue snapshot taken by SetOldValue.
 */
using System;
using AppHelper.Attributes;
namespace DevOperate
{
    public class ArrayFloatModel : ArrayFloatBase, ICloneable
    {
        private float _value;
        [Link(Enum_LinkParam.Impedance)]
        [ByteData(1)]
        public float Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }

        public float OldValue { get; set; }

        public void SetOldValue()
        {
            // OldValue raises no change notification; it keeps whatever Value was at the last call
            // until the method is called again.
            OldValue = Value;
        }

        /******************************************************************************/
        #region 深复制
        public object Clone()
        {
            return this.MemberwiseClone() as ArrayFloatModel;
        }
        #endregion
    }
}
