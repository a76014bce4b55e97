/*
 * Holds a byte array under ByteData 1. The array starts null and has no clone support.
 */
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 删除预设(f8)
    /// </summary>
    public class ProPresetInfo25Q64Delete
    {
        private byte[] _valid = null;
        [ByteData(1)]
        public byte[] Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }
    }
}
