/*
 * Adds the item's own Value, the only ByteData field, on top of the inherited bounds and step.
 */
using AppHelper.Attributes;
namespace DevOperate
{
    public class ArrayByteModel : ArrayByteBase
    {
        private float _value;

        [ByteData(1)]
        public float Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }
    }
}
