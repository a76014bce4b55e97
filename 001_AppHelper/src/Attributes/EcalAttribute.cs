/*
 * Attributes that steer byte serialization of members: EcalAttribute limits a member to an
 * inclusive firmware version range, and SizeAttribute gives an array member its fixed element
 * count.
 */
using System;

namespace AppHelper
{
    /// <summary>
    /// 成员参与序列化的固件版本范围(含两端)
    /// </summary>
    public class EcalAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are stored as given, with no check of their order.
        /// </summary>
        public EcalAttribute(int versionFrom, int versionTo)
        {
            ULpatch_VersionFrom = versionFrom;
            ULpatch_VersionTo = versionTo;
        }
        public int ULpatch_VersionFrom { get; }
        public int ULpatch_VersionTo { get; }
    }

    /// <summary>
    /// 数组成员固定的元素个数
    /// </summary>
    public class SizeAttribute : Attribute
    {
        public SizeAttribute(int lengthOrIndex)
        {
            LengthOrIndex = lengthOrIndex;
        }
        public int LengthOrIndex { get; }
    }
}
