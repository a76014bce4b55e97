/*
 * A byte number item whose setter assigns the field directly and calls no change-notification
 * method.
 */
namespace DevOperate
{
    public class ItemByte : ItemNumberBase
    {
        private byte _value;

        /// <summary>
        /// 绑定数据
        /// </summary>
        public byte Value
        {
            get => _value;
            set
            {
                _value = value;
            }
        }
    }
}
