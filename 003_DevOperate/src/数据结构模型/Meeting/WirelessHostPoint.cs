/*
 * Holds a wireless host point's manual group number, automatic group number and reserved bytes,
 * with each property tagged by a ByteData index from 1 to 3 in declaration order.
 */
using Prism.Mvvm;
using AppHelper.Attributes;

namespace DevOperate.数据结构模型.Meeting
{
    public class WirelessHostPoint : BindableBase
    {
        private byte _groupno = 0;
        /// <summary>
        /// 手动分组号
        /// </summary>
        [ByteData(1)]
        public byte GroupNo { get => _groupno; set => _groupno = value; }

        private byte _autoMode_GroupNo = 0;
        /// <summary>
        /// 自动分组号
        /// </summary>
        [ByteData(2)]
        public byte AutoMode_GroupNo { get => _autoMode_GroupNo; set => _autoMode_GroupNo = value; }

        /// <summary>
        /// The field has no initializer and no length is set here, so it stays null until a value
        /// is assigned.
        /// </summary>
        private byte[] _reserved;
        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(3)]
        public byte[] Reserved { get => _reserved; set => _reserved = value; }
    }
}
